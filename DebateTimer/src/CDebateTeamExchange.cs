/*
 * Pairs two team timers, possibly of different lengths, under a name and an optional abbreviation.
 * Both constructors lead into _Init, which creates each timer, subscribes this object's callback
 * and adds the standard alarms; the callback re-raises every timer event through Events unchanged.
 * The reset overloads narrow from one shared time to per-team times. Each of them clears a timer's
 * alarms before rebuilding them, so the alarms match the new duration and do not pile up.
 */
using System;

namespace DebateTimer
{
  public class CDebateTeamExchange
  {
    // Properties
    public string Name { get; private set; }
    public CTimer Team1 { get; private set; }
    public CTimer Team2 { get; private set; }
    /// <summary>
    /// Null until SetNameAbbreviation is called, since no constructor sets it.
    /// </summary>
    public string NameAbbreviation { get; private set; }

    // Events
    public event CTimer.CTimer_Event Events;

    //------------------------------
    public CDebateTeamExchange ( string myName, TimeSpan myTeamTime )
    {
      Name = myName;
      // One time for both teams; the two-time constructor lets them differ.
      _Init ( myTeamTime, myTeamTime );
    }

    //----------------------------------
    public CDebateTeamExchange ( string myName, TimeSpan myTeamTime1, TimeSpan myTeamTime2 )
    {
      Name = myName;
      _Init ( myTeamTime1, myTeamTime2 );
    }

    //---------------------------------
    private void _Init ( TimeSpan myTimeTeam1, TimeSpan myTimeTeam2 )
    {
      Team1 = new CTimer ( "Team 1", myTimeTeam1 );
      Team1.Events += new CTimer.CTimer_Event ( _Callback_CTimerEvent );
      _ConfigureTimer ( Team1 );

      Team2 = new CTimer ( "Team 2", myTimeTeam2 );
      Team2.Events += new CTimer.CTimer_Event ( _Callback_CTimerEvent );
      _ConfigureTimer ( Team2 );
    }

    //-------------------------------------
    private void _ConfigureTimer ( CTimer myTimer )
    {
      // A 15 s duration gets alarms at 10 s, 7 s and 0 s; exactly 10 s gets only the 0 s one,
      // because CompareTo must report the duration as strictly longer.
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
      // Team 1 is checked before team 2, and the result is null when neither Context matches.
      foreach ( CTimer timer in new CTimer[] { Team1, Team2 } )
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
      // Uses each timer's parameterless Reset, then rebuilds alarms against whatever Duration the
      // timer then holds.
      Team1.Reset ();
      Team1.Alarms.Clear ();
      _ConfigureTimer ( Team1 );
      Team2.Reset ();
      Team2.Alarms.Clear ();
      _ConfigureTimer ( Team2 );
    }

    //---------------------------------------------
    public void Reset ( TimeSpan myTime )
    {
      Reset ( myTime, myTime);
    }

    //------------------------------------------
    public void Reset ( TimeSpan myTimeTeam1, TimeSpan myTimeTeam2)
    {
      Team1.Reset ( myTimeTeam1 );
      Team1.Alarms.Clear ();
      _ConfigureTimer ( Team1 );

      Team2.Reset ( myTimeTeam2 );
      Team2.Alarms.Clear ();
      _ConfigureTimer ( Team2 );
    }

    //--------------------------------------
    public void SetNameAbbreviation ( string myNameAbbreviation )
    {
      NameAbbreviation = myNameAbbreviation;

    }

    //-----------------------------------------------
    private void _Callback_CTimerEvent ( CTimer sender, CTimerEventArgs e )
    {
      Events?.Invoke ( sender, e );
    }
  }
}
