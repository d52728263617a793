/*
 * Declares the handler signature for web view monitor notifications and the notification kinds.
 */
namespace DebateTimer
{
   public delegate void CWebViewNavigateMonitorEvent(CWebViewNavigateMonitor sender, CWebViewNavigateMonitorEventArgs e);


   public enum eWebViewNavigateMonitorEvent
   {
      HtmlLoaded = 0,
      SetHeight = 1,
      OpenUrl = 2,
      Unknown = 3
   }

}
