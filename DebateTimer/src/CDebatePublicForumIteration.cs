/*
 * Times one Public Forum block: two team speeches held in a CDebateTeamExchange, plus a crossfire
 * timer owned here. Team1 and Team2 read straight through to the exchange, so resets of the team
 * timers go through it. The exchange's forwarded events and the crossfire timer's events both feed
 * Events, giving subscribers one stream with the timer as sender. Only the crossfire alarms are
 * built here; the exchange configures its own timers.
 */
using System;

using System.Runtime.CompilerServices;

namespace DebateTimer
{
  public class CDebatePublicForumIteration
  {
    public string Name { get; private set; }
    public CTimer Crossfire { get; private set; }
    public CTimer Team1
    {
      get
      {
        return m_debateExchange.Team1;
      }
    }
    public CTimer Team2
    {
      get
      {
        return m_debateExchange.Team2;
      }
    }

    public event CTimer.CTimer_Event Events;

    private CDebateTeamExchange m_debateExchange;

    //----------------------------
    public CDebatePublicForumIteration ( string myName, TimeSpan myTeamTime, TimeSpan myCrossfireTime )
    {
      Name = myName;

      m_debateExchange = new CDebateTeamExchange ( myName, myTeamTime );

      Crossfire = new CTimer ( "Crossfire", myCrossfireTime );
      _ConfigureTimer ( Crossfire );

      m_debateExchange.Events += new CTimer.CTimer_Event ( _Callback_CTimerEvent );
      Crossfire.Events += new CTimer.CTimer_Event ( _Callback_CTimerEvent );
    }

    //-------------------------------------
    private void _ConfigureTimer ( CTimer myTimer )
    {
      // Same rule as the other debate classes: alarms at 10 s and 7 s only when the duration is
      // over 10 s, and at 0 s only when it is over zero.
      TimeSpan alarmTime = new TimeSpan ( 0, 0, 10 );
      if ( alarmTime.CompareTo ( myTimer.Duration ) < 0 )
      {
        myTimer.Alarms.Add ( new CTimerAlarm ( "10 seconds remain", alarmTime, eTimerNotificationType.Alarm, null ) );
        alarmTime = new TimeSpan ( 0, 0, 7 );
        myTimer.Alarms.Add ( new CTimerAlarm ( "", alarmTime, eTimerNotificationType.None, null ) );
      }

      alarmTime = new TimeSpan ( 0, 0, 0 );
      if ( alarmTime.CompareTo ( myTimer.Duration ) < 0 )
        myTimer.Alarms.Add ( new CTimerAlarm ( "Done", alarmTime, eTimerNotificationType.Done, null ) );
    }

    //----------------------------------------
    public CTimer GetTimerByContext ( object myContext )
    {
      CTimer t = null;
      // Searched in the order team 1, team 2, crossfire; the result is null if no Context matches.
      foreach ( CTimer timer in new CTimer[] { Team1, Team2, Crossfire } )
      {
        if ( timer.Context.Equals ( myContext ) )
        {
          t = timer;
          break;
        }
      }
      return t;
    }

    //------------------------------------------
    public void Reset ()
    {
      m_debateExchange.Reset ();
      Crossfire.Reset ();
      Crossfire.Alarms.Clear ();
      _ConfigureTimer ( Crossfire );
    }

    //------------------------------------------
    public void Reset ( TimeSpan myTimeSpeech, TimeSpan myTimeCrossfire )
    {
      // Both team speeches receive the same myTimeSpeech.
      m_debateExchange.Reset ( myTimeSpeech );
      Crossfire.Reset ( myTimeCrossfire );
      // The crossfire alarms are rebuilt for its new duration; clearing first prevents duplicates.
      Crossfire.Alarms.Clear ();
      _ConfigureTimer ( Crossfire );
    }

    //-----------------------------------------------
    private void _Callback_CTimerEvent ( CTimer sender, CTimerEventArgs e )
    {
      Events?.Invoke ( sender, e );
    }
  }
}
