/*
 * Toolbar settings-button handler that pushes a settings page, subscribed to this page's event
 * callback and preloaded with the current settings.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DebateTimer
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Page_PublicForum : CPageBase
	{
        public enum eCoinConfig
        {
            Heads,
            Tails
        };

        private async void _Callback_button_Settings_Clicked(object sender, EventArgs e)
        {
            // The count check keeps the last-index lookup below from reading index -1 on an empty
            // stack.
            if (App.Navigation.NavigationStack.Count > 0)
            {
                // Pushes only when this page is the topmost entry of App.Navigation's stack.
                if (App.Navigation.NavigationStack[App.Navigation.NavigationStack.Count - 1].Equals(this))
                {
                    Page_PublicForum_Settings tSettings = new Page_PublicForum_Settings();
                    // Subscribed before the push, so the page's events reach this page.
                    tSettings.Events += this._Callback_pageSettings_Event;
                    NavigationPage.SetHasNavigationBar(tSettings, true);
                    NavigationPage.SetHasBackButton(tSettings, true);
                    tSettings.UpdateSettings(CSettings.Settings);

                    await this.Navigation.PushAsync(tSettings, true);
                }
            }
        }
	}
}
