/*
 * Android implementation of the alarm feedback used during a debate, registered with the
 * Xamarin.Forms DependencyService through the assembly attribute. It vibrates for a given time,
 * briefly plays one of the user's default system sounds, and keeps the screen awake. Buzzing and
 * ringing use only the application context. KeepScreenOn relies on the static
 * MainActivity.Main_Activity, which MainActivity.OnCreate sets, so it does nothing before that.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;

[assembly: Xamarin.Forms.Dependency(typeof(DebateTimer.Droid.CAlarmFeedback))]
namespace DebateTimer.Droid
{
    // ***************************************************************
    /// <summary>
    /// Class to implement any alarm feedback during a debate
    /// For Android we vibrate the phone and play a tone
    /// </summary>
    // ***************************************************************
    public class CAlarmFeedback : IAlarmFeedback
    {
        public void BuzzDevice(int myMilliseconds)
        {
            Context context = global::Android.App.Application.Context;

            if(context != null)
            {
                // The using block disposes the managed Vibrator wrapper as soon as the vibrate
                // request has been issued.
                using (var v = (Vibrator)context.GetSystemService(Context.VibratorService))
                {
                    if (v != null && v.HasVibrator)
                    {
                        // Below Android O (API 26) only the older Vibrate(long) overload exists,
                        // so VibrationEffect is used only from O onwards.
                        if (Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.O)
                        {
                            v.Vibrate(myMilliseconds);
                        }
                        else
                        {
                            // An amplitude of -1 is VibrationEffect.DEFAULT_AMPLITUDE, the
                            // device's standard strength.
                            v.Vibrate(VibrationEffect.CreateOneShot(myMilliseconds, -1));
                        }
                    }
                }
            }
        }

        public void RingDevice(eTimerNotificationType myType)
        {
            Context myContext = global::Android.App.Application.Context;


            // All serves as a "no sound" marker, so types other than Done (time is up, and the
            // overtime alarms) and Alarm (the warnings) play nothing.
            RingtoneType myRingtone = RingtoneType.All;

            switch (myType)
            {
                case eTimerNotificationType.Done:
                    myRingtone = RingtoneType.Alarm;
                    break;
                case eTimerNotificationType.Alarm:
                    myRingtone = RingtoneType.Notification;
                    break;
                default:
                    break;
            }

            if (myRingtone != RingtoneType.All)
            {
                // The work is queued to the thread pool so the caller returns at once. The sound
                // plays for about 1500 ms and is then stopped.
                System.Threading.ThreadPool.QueueUserWorkItem(async (myFoo) =>
                {

                    // GetDefaultUri picks the sound the user has chosen as the default for that
                    // ringtone type.
                    using (Ringtone r = RingtoneManager.GetRingtone(myContext, RingtoneManager.GetDefaultUri(myRingtone)))
                    {
                        r.Play();

                        await Task.Delay(1500);

                        r.Stop();
                    }
                });
            }
        }

        public void KeepScreenOn()
        {
            Activity activity = MainActivity.Main_Activity;

            if (activity != null && activity.Window != null)
            {
                // The flag is also passed as the mask, so only the KeepScreenOn bit changes and
                // the window's other flags stay as they are.
                activity.Window.SetFlags(Android.Views.WindowManagerFlags.KeepScreenOn, Android.Views.WindowManagerFlags.KeepScreenOn);
            }
        }
    }
}
