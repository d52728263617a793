/*
 * Groups three countdown timers for a Lincoln-Douglas rebuttal round: first affirmative, negative
 * and second affirmative. The constructor builds each timer, gives it a nickname, subscribes to
 * its events and adds its standard alarms. Every timer event is re-raised through Events with that
 * timer as sender, so one subscriber hears all three. The fixed array lets lookups and resets walk
 * the timers in speaking order, and each reset clears and rebuilds the alarms because which alarms
 * a timer gets depends on its duration.
 */
using System;

namespace DebateTimer
{
  public class CDebateLincolnDouglasRebuttal
  {
    public string Name { get; private set; }
    public CTimer AffRebuttal1 { get; private set; }
    public CTimer NegRebuttal { get; private set; }
    public CTimer AffRebuttal2 { get; private set; }

    public event CTimer.CTimer_Event Events;

    private CTimer[] m_arrayTimers;

    //-------------------------------------
    public CDebateLincolnDouglasRebuttal ( string myName, TimeSpan my1AR_Time, TimeSpan myNR_Time, TimeSpan my2AR_Time )
    {
      Name = myName;

      AffRebuttal1 = new CTimer ( "Affirmative 1 (1AR)", my1AR_Time );
      AffRebuttal1.SetNickname ( "Aff 1" );
      AffRebuttal1.Events += new CTimer.CTimer_Event ( _Callback_CTimerEvent );

      NegRebuttal = new CTimer ( "Negative (NR)", myNR_Time );
      NegRebuttal.SetNickname ( "Neg" );
      NegRebuttal.Events += new CTimer.CTimer_Event ( _Callback_CTimerEvent );

      AffRebuttal2 = new CTimer ( "Affirmative 2 (2AR)", my2AR_Time );
      AffRebuttal2.SetNickname ( "Aff 2" );
      AffRebuttal2.Events += new CTimer.CTimer_Event ( _Callback_CTimerEvent );

      _ConfigureTimer ( AffRebuttal1 );
      _ConfigureTimer ( NegRebuttal );
      _ConfigureTimer ( AffRebuttal2 );

      // This order sets both the search order in GetTimerByContext and the order of the
      // parameterless reset.
      m_arrayTimers = new CTimer[]
      {
        AffRebuttal1,
        NegRebuttal,
        AffRebuttal2
      };
    }

    //-------------------------------------
    private void _ConfigureTimer ( CTimer myTimer )
    {
      // Each alarm needs a duration strictly longer than its time: a 60 s timer gets alarms at 10
      // s, 7 s and 0 s, a 10 s timer only the 0 s one, and a zero-length timer none.
      TimeSpan alarmTime = new TimeSpan ( 0, 0, 10 );
      if ( alarmTime.CompareTo ( myTimer.Duration ) < 0 )
      {
        myTimer.Alarms.Add ( new CTimerAlarm ( "10 seconds remain", alarmTime, eTimerNotificationType.Alarm, null ) );

        alarmTime = new TimeSpan ( 0, 0, 7 );
        // The 7 s alarm has no text and notification type None.
        myTimer.Alarms.Add ( new CTimerAlarm ( "", alarmTime, eTimerNotificationType.None, null ) );
      }

      alarmTime = new TimeSpan ( 0, 0, 0 );
      if ( alarmTime.CompareTo ( myTimer.Duration ) < 0 )
      {
        myTimer.Alarms.Add ( new CTimerAlarm ( "Done", alarmTime, eTimerNotificationType.Done, null ) );
      }
    }

    //----------------------------------------
    public CTimer GetTimerByContext ( object myContext )
    {
      // Returns the first timer, in speaking order, whose Context equals myContext, or null when
      // none does.
      CTimer t = null;
      foreach ( CTimer timer in m_arrayTimers )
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
      // Passes each timer's own Duration back in, so only its state and alarms are rebuilt.
      foreach ( CTimer timer in m_arrayTimers )
        _ResetTimer ( timer, timer.Duration );
    }

    //------------------------------------------
    public void Reset ( TimeSpan my1AR, TimeSpan myNR, TimeSpan my2Ar )
    {
      _ResetTimer ( AffRebuttal1, my1AR );
      _ResetTimer ( NegRebuttal, myNR );
      _ResetTimer ( AffRebuttal2, my2Ar );
    }

    //--------------------------------------
    private void _ResetTimer ( CTimer myTimer, TimeSpan myDuration )
    {
      myTimer.Reset ( myDuration );
      // Clearing first stops each reset from stacking a second copy of every alarm.
      myTimer.Alarms.Clear ();
      _ConfigureTimer ( myTimer );
    }

    //-----------------------------------------------
    private void _Callback_CTimerEvent ( CTimer sender, CTimerEventArgs e )
    {
      Events?.Invoke ( sender, e );
    }
  }
}
