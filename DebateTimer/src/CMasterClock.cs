/*
 * Supplies one shared once-per-second tick: the private constructor and lazy Master property yield
 * a single instance, whose System.Threading.Timer fires after 1000 ms and then every 1000 ms on a
 * pool thread. Each tick carries the time cut to whole seconds and the previous stamp, from which
 * the args derive a whole-second Delta.
 */
using System;
using System.Threading;

namespace DebateTimer
{
  public class CMasterClockEventArgs
  {
    public DateTime DateCurrent { get; private set; }
    public DateTime DatePrevious { get; private set; }
    public TimeSpan Delta { get; private set; }

    //--------------------------------------
    public CMasterClockEventArgs ( DateTime myCurrent, DateTime myPrevious )
    {
      DateCurrent = myCurrent;
      DatePrevious = myPrevious;
      // The cast truncates: from 12:00:04.700 to 12:00:06 is 1.3 s, giving a Delta of 1 s.
      Delta = new TimeSpan ( 0, 0, (int) myCurrent.Subtract ( myPrevious ).TotalSeconds ) ;
    }
  }

  //================================
  public class CMasterClock
  {
    private static CMasterClock s_masterClock;
    private Timer m_timer;
    public delegate void MasterClockTick ( CMasterClock sender, CMasterClockEventArgs e );
    public event MasterClockTick Tick;

    private DateTime m_datePrevious;

    // -----------------------------------
    public static CMasterClock Master
    {
      get
      {
        if ( null == s_masterClock )
          s_masterClock = new CMasterClock ();

        return s_masterClock;
      }
    }

    private CMasterClock ()
    {
      // Unlike later stamps this keeps its fraction of a second.
      m_datePrevious = DateTime.Now;
      m_timer = new Timer ( _Callback_timer, null, 1000, 1000 );
    }

    //--------------------------------------
    private void _Callback_timer ( object myContext )
    {
      DateTime date = DateTime.Now;
      DateTime dateNew = new DateTime ( date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second );

      if ( null != Tick )
      {
        CMasterClockEventArgs args = new CMasterClockEventArgs ( dateNew, m_datePrevious );
        Tick?.Invoke ( this, args );
      }

      // Updated even with no subscribers, so a late subscriber's first Delta spans one tick.
      m_datePrevious = dateNew;
    }
  }
}
