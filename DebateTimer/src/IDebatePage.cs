/*
 * Lets a page controller raise events for its last touched timer.
 */
using Xamarin.Forms;

namespace DebateTimer
{
   public interface IDebatePage : IPageController
   {
      event Callback_debatePage_ctimer_event LastTouchedTimerEvent;
   }

}
