/*
 * Plays the system key-click sound. Init must be called with an Activity first. KeepClick does
 * nothing until Init has cached the activity's content root view.
 */
using Android.App;
using Android.Media;
using Android.Views;

[assembly: Xamarin.Forms.Dependency(typeof(DebateTimer.Droid.CSound))]
namespace DebateTimer.Droid
{
    public class CSound : ISound
    {
        Activity m_activity;
        View m_rootView;

        public CSound() { }

        public void Init(object myContext)
        {
            // Passing anything other than an Activity makes this cast throw InvalidCastException.
            m_activity = (Activity)myContext;
            m_rootView = m_activity.FindViewById(Android.Resource.Id.Content);
        }

        public void KeyClick()
        {
            if(m_rootView != null)
            {
                m_rootView.PlaySoundEffect(SoundEffects.Click);
            }
        }
    }
}
