using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace DebateTimer
{
	public partial class Page_Questions : ContentPage
	{
		string m_urlResource;
		public Page_Questions (string myInformationUrl)
		{
			InitializeComponent ();

			m_urlResource = myInformationUrl;

			_Init(m_urlResource);
		}
		void _Init(string myInformationUrl)
		{
			webview_Questions.IsVisible = true;

			webview_Questions.Navigated += Webview_Questions_Navigated;
			// Both handlers are attached here, before Source is set, so the first load's Navigated
			// is not missed.
			webview_Questions.Navigating += Webview_Questions_Navigating;
			
			_ShowActivity(true);

			// Source is assigned on the UI thread after the spinner, which is queued first, so the
			// handlers are attached and the spinner shows before loading can start.
			CGlobalAppResources.RunOnUIThread(() =>
			{
				webview_Questions.Source = myInformationUrl;
			});

			
		}
		/// <summary>
		/// Shows the activity indicator for the page and disables user interaction on the page.
		/// </summary>
		/// <param name="IsShown">If set to <c>true</c> is shown.</param>
		void _ShowActivity(bool IsShown)
		{
			CGlobalAppResources.RunOnUIThread(() =>
			{
				activity_Loading.IsVisible = IsShown;
				activity_Loading.IsEnabled = IsShown;
				activity_Loading.IsRunning = IsShown;
			});
		}
		protected override void OnAppearing()
		{
			base.OnAppearing();
		}
		void Webview_Questions_Navigating(object sender, WebNavigatingEventArgs e)
		{
			// Only new pages and refreshes toggle the spinner; back and forward navigations leave
			// it as it is.
			if (e.NavigationEvent == WebNavigationEvent.NewPage ||
			   e.NavigationEvent == WebNavigationEvent.Refresh)
			{
				_ShowActivity(true);
			}
		}
		void Webview_Questions_Navigated(object sender, WebNavigatedEventArgs e)
		{
			if (e.NavigationEvent == WebNavigationEvent.NewPage ||
			   e.NavigationEvent == WebNavigationEvent.Refresh)
			{
				_ShowActivity(false);
			}
		}
	}
}
