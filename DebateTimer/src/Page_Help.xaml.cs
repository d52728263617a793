/*
 * Displays the bundled help page: it reads an HTML file, fills in placeholder comments with the
 * app name and a demo notice, and loads the result into a web view next to a version label. A
 * navigate monitor wraps the web view and raises events that the handler below either swallows or
 * lets through. The Navigating and Navigated handlers swap the web view for a spinner while the
 * judging resources page loads.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DebateTimer
{
	public partial class Page_Help : ContentPage
	{
		public Page_Help()
		{
			InitializeComponent();
			// _Init has to run after InitializeComponent because it uses webview_Help,
			// activity_Loading and label_Version, which that call creates.
			_Init();
		}

		/// <summary>
		/// The SetHeight case reaches the web view through this monitor.
		/// </summary>
		private CWebViewNavigateMonitor m_webPageNavigateMonitor;

		private void _Init()
		{
			activity_Loading.IsVisible = false;
			webview_Help.IsVisible = true;

			webview_Help.Navigated += Webview_Help_Navigated;
			webview_Help.Navigating += Webview_Help_Navigating;

			m_webPageNavigateMonitor = new CWebViewNavigateMonitor( webview_Help );
			m_webPageNavigateMonitor.Event += Callback_navigator_Event;

			Title = string.Format( "{0}Help", App.IsDemo ? "Demo " : "" );

			_LoadHtml();
		}

		private async void Callback_navigator_Event( CWebViewNavigateMonitor sender, CWebViewNavigateMonitorEventArgs e )
		{
			switch ( e.EventType )
			{
				case eWebViewNavigateMonitorEvent.HtmlLoaded:
					_HtmlLoaded();
					// Setting Cancel stops the web view from navigating to the internal signal
					// itself.
					e.Cancel = true;
					break;
				case eWebViewNavigateMonitorEvent.SetHeight:
					_SetHeight( e.Context );
					e.Cancel = true;
					break;
				case eWebViewNavigateMonitorEvent.OpenUrl:
					// Links with no host whose path starts with /android_asset (any case) are
					// bundled pages and load in place. Every other link, such as an https page, is
					// cancelled here and handed to LaunchUrl, and any failure from it is ignored.
					if ( string.IsNullOrWhiteSpace( e.Host ) && e.Uri.StartsWith( "/android_asset", System.StringComparison.InvariantCultureIgnoreCase ) )
					{
						e.Cancel = false;
					}
					else
					{
						e.Cancel = true;
						try
						{
							await e.LaunchUrl();
						}
						catch( Exception )
						{
						}
					}
					break;
			}

		}

		private void _HtmlLoaded()
		{
		}

		private void _SetHeight( object myContext )
		{
			try
			{
				// A context of "480" sets HeightRequest to 480. A value Convert cannot handle is
				// dropped and the height stays as it was.
				double height = Convert.ToDouble( myContext );
				m_webPageNavigateMonitor.WebView.HeightRequest = height;
			}
			catch
			{

			}
		}

		private void _LoadHtml()
		{
			string content = DependencyService.Get<IBaseUrl>().GetTextFileContent( Constants._DEFAULT_WEB_HELP_HOME );

			HtmlWebViewSource src = new HtmlWebViewSource();

			string demoStr = "";
			if ( App.IsDemo )
			{
				demoStr = "<p class=\"Warning\">\n<span style=\"text-align: center;\"><strong>This is a demo version</strong></span><br/>\nThis <em>demo</em> app is fully functional except timers are limited to under a minute. \nYou can configure timers but they will only allow up to a minute of time.<br/>\nThe pay version of this app removes this restriction.\n</p>\n";
			}


			// Every marker is replaced. The demo marker becomes the notice in demo builds and is
			// removed otherwise.
			content = s_regexAppName.Replace( content, App.IsDemo ? Constants._DEFAULT_APPLICATION_DEMO_NAME_HTML : Constants._DEFAULT_APPLICATION_NAME_HTML );
			content = s_regexDemoWarning.Replace( content, App.IsDemo ? demoStr : "" );

			// The BaseUrl lets relative links and assets in the help HTML resolve against the help
			// location.
			src.BaseUrl = DependencyService.Get<IBaseUrl>().Get( eBaseUrlLocation.Help );
			src.Html = content;
			webview_Help.Source = src;
			IAppVersion ver = DependencyService.Get<IAppVersion>();
			label_Version.Text = string.Format( "v{0}.{1}.{2}.{3}{4} {5}", ver.VerMajor, ver.VerMinor, ver.VerRevision, ver.Build, App.IsDemo ? "Demo" : "", "" );
		}


		private void Webview_Help_Navigating( object sender, WebNavigatingEventArgs e )
		{
			// The spinner replaces the web view only while the judge training page loads; the same
			// URL in the Navigated handler hides it again.
			if ( e.NavigationEvent == WebNavigationEvent.NewPage || e.NavigationEvent == WebNavigationEvent.Refresh )
			{
				if ( e.Url.Equals( Constants._DEFAULT_URL_DEBATE_JUDGING_RESOURCES, System.StringComparison.InvariantCultureIgnoreCase ) )
				{
					CGlobalAppResources.RunOnUIThread( () =>
					{
						webview_Help.IsVisible = false;
						activity_Loading.IsVisible = true;
						activity_Loading.IsEnabled = true;
						activity_Loading.IsRunning = true;
					} );
				}
			}

		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
		}

		private void Webview_Help_Navigated( object sender, WebNavigatedEventArgs e )
		{
			// This hides the spinner once the same judging page has finished loading.
			if ( e.NavigationEvent == WebNavigationEvent.NewPage || e.NavigationEvent == WebNavigationEvent.Refresh )
			{
				if ( e.Url.Equals( Constants._DEFAULT_URL_DEBATE_JUDGING_RESOURCES, System.StringComparison.InvariantCultureIgnoreCase ) )
				{
					CGlobalAppResources.RunOnUIThread( () =>
					{
						webview_Help.IsVisible = true;
						activity_Loading.IsVisible = false;
						activity_Loading.IsRunning = false;
					} );
				}
			}
		}
		/// <summary>
		/// \s+ needs at least one whitespace character on each side, so "&lt;!--APP NAME--&gt;" is
		/// left untouched.
		/// </summary>
		private static Regex s_regexAppName = new Regex( @"<!--\s+APP NAME\s+-->", RegexOptions.IgnoreCase | RegexOptions.Compiled );
		private static Regex s_regexDemoWarning = new Regex( "<!--\\s+DEMO WARNING\\s+-->", RegexOptions.IgnoreCase | RegexOptions.Compiled );
	}
}
