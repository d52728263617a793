using Xamarin.Forms;

namespace DebateTimer
{
  public class CAlarmFeedback : IAlarmFeedback
  {
    /// <summary>
    /// Clamps the request to the range 0 to 5000 ms before handing it to the platform's vibrator,
    /// so 8000 buzzes for 5000 and -200 for 0.
    /// </summary>
    public void BuzzDevice ( int myMilliseonds )
    {
      if ( myMilliseonds > 5000 )
        myMilliseonds = 5000;
      else if ( myMilliseonds < 0 )
        myMilliseonds = 0;

      DependencyService.Get<IAlarmFeedback>().BuzzDevice ( myMilliseonds );
    }

    public void KeepScreenOn ()
    {
      // Hands the call to whatever implementation DependencyService resolves for IAlarmFeedback.
      DependencyService.Get<IAlarmFeedback>().KeepScreenOn() ;
    }

    public void RingDevice ( eTimerNotificationType myType )
    {
      DependencyService.Get<IAlarmFeedback>().RingDevice ( myType );
    }
  }
}
