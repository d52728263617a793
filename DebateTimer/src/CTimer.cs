using Xamarin.Forms;

namespace DebateTimer
{
   /// <summary>
   /// None is zero, so a default-initialised value means no notification.
   /// </summary>
   public enum eTimerNotificationType
   {
      None = 0,
      Alarm = 1,
      Done = 2,
      Start = 3,
      Pause = 4,
      Resume = 5,
      Stop = 6,
      Reset = 7
   }

   /// <summary>
   /// Stopped covers both a finished run and a manual stop, so it alone cannot tell which happened.
   /// </summary>
   public enum eCTimerState
   {
      Unknown = 0,
      NotStarted = 1,
      Running = 2,
      Stopped = 3,    // Timer is either stopped because it has run to completion or it was stopped manually by the user.
      /// <summary>
      /// Paused differs from Stopped in that the timer can still be resumed.
      /// </summary>
      Paused = 4      // Timer is paused by the user. Timer can be restarted by the user or reset.
   }

   /// <summary>
   /// Lifecycle events come first; Tick and Alarm fire while running; the name events are
   /// independent of timer state.
   /// </summary>
   public enum eCTimerEvent
   {
      Unknown = 0,

      Created = 1,               // Timer gone back to initial/not-started condition.
      Start = 2,                 // Timer has started and is running.
      Stop = 3,                  // Timer has stopped because it's done running or has been stopped by the user.
      Pause = 4,                 // Timer is Paused.  This is a control state. It no longer ticks.
      Resume = 5,                // Timer resumed while it was in a paused state.
      Reset = 6,                 // The timer value, waittime, hurry and warn values have changed

      Tick = 7,                  // Timer has ticked, timervalue has changed
      Alarm = 8,                 // The timer's count 

      NameChange = 9,            // The full name has changed
      NicknameChange = 10,       // The nickname has changed. 
   }
}
