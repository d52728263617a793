/*
 * Shows a duration as minutes-and-seconds text on a label. When the label is tapped, it opens a
 * modal duration dialog seeded with the current value, and it copies the result back only if the
 * dialog was not canceled.
 */
using System;

using Xamarin.Forms;

namespace DebateTimer
{
   public class CDurationPicker : Label
   {
      private TimeSpan m_timespanDuration;

      public CDurationPicker() : base()
      {
         GestureRecognizers.Add(new TapGestureRecognizer()
         {
            Command = new Command(() => { _Callback_clicked(); })
         });
      }

      private async void _Callback_clicked()
      {
         // Opening is skipped when the topmost modal page is already a duration dialog, so
         // repeated taps do not stack dialogs.
         if (Navigation.ModalStack.Count == 0
             || Navigation.ModalStack[Navigation.ModalStack.Count - 1].GetType().Equals(typeof(Page_DurationPicker))
             == false)
         {
            var myDialog = new Page_DurationPicker(m_timespanDuration);
            myDialog.OnDone += MyDialog_OnDone;
            await Navigation.PushModalAsync(myDialog, true);
         }
      }

      private void MyDialog_OnDone(Page_DurationPicker sender, bool IsCanceled)
      {
         if (!IsCanceled)
         {
            this.Duration = sender.Duration;
         }
      }

      public TimeSpan Duration
      {
         get
         {
            return m_timespanDuration;
         }

         set
         {
            // The app clamps the value first, so the stored duration can differ from the one
            // assigned.
            value = App.EnsureTimerDurationWithinLimits(value);
            m_timespanDuration = value;
            // Only the Minutes and Seconds components are used, so 90 seconds shows as 1 min 30
            // sec, and any whole hours are not shown.
            this.Text = string.Format("{0} min {1} sec", m_timespanDuration.Minutes, m_timespanDuration.Seconds);
         }
      }
   }
}
