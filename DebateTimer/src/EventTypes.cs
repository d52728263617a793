/*
 * Shared enums and a callback delegate: press-length classes for timer buttons, a page-and-timer
 * event handler, and settings page events.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DebateTimer
{
   public enum eCDebateTimerButtonClickType
   {
      Unknown = 0,
      /// <summary>
      /// Short, Long and VeryLong take implicit values 1, 2 and 3.
      /// </summary>
      Short,
      Long,
      VeryLong
   }


   public delegate void Callback_debatePage_ctimer_event(Page myPage, CTimer myTimer, CTimerEventArgs e);



   #region class: ePageSettingsEvent

   public enum ePageSettingsEvent
   {
      Unknown = 0,
      Closing
   }



   #endregion

}
