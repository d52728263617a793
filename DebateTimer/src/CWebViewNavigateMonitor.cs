/*
 * Watches a WebView's navigation requests, splits each URL into protocol, host, path and query
 * with one shared regex, and turns them into monitor events. Links using the "myapp" scheme are
 * cancelled and become a loaded signal, a height value or an unknown event. "javascript" links
 * pass untouched. Anything else raises an open-URL event and is left for subscribers to cancel.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace DebateTimer
{
	// -----------------------------------------------
	public class CWebViewNavigateMonitor
	{
		// Object Creation
		public CWebViewNavigateMonitor(WebView myWebView)
		{
			// A null view is rejected up front because the handler subscription below needs a live
			// instance.
			if (myWebView == null)
			{
				throw new NullReferenceException("Passed in WebView is null");
			}

			m_webView = myWebView;
			m_webView.Navigating += Callback_webView_Navigating;
		}

		// -----------------------------------------------
		private void Callback_webView_Navigating(object sender, WebNavigatingEventArgs e)
		{
			string protocol = "";
			string host = "";
			string uri = "";
			string query = "";

			// If the match fails, all four parts stay empty, so the empty protocol falls to the
			// default case and raises OpenUrl.
			Match regexMatch = s_regexUrlParser.Match(e.Url);
			if ((regexMatch != null) &&
				regexMatch.Success &&
				(3 <= regexMatch.Groups.Count))
			{
				protocol = regexMatch.Groups["protocol"].Value;
				host = regexMatch.Groups["host"].Value;
				uri = regexMatch.Groups["uri"].Value;
				query = regexMatch.Groups["query"].Value;
			}

			switch (protocol.ToLower())
			{
				case "javascript":
					// let it through to run locally
					break;
					
				case "myapp":

					// Custom-scheme links are cancelled before any event fires, so even a height
					// that fails to parse never navigates.
					e.Cancel = true;

					switch (host.ToLower())
					{
						case "loadingcomplete":
							{
								_FireEvent(eWebViewNavigateMonitorEvent.HtmlLoaded, e, null, protocol, host, uri, query);
							}
							break;

						case "height":
							{
								try
								{
									double height = Convert.ToDouble(uri.Replace("/", ""));
									_FireEvent(eWebViewNavigateMonitorEvent.SetHeight, e, height, protocol, host, uri, query);
								}
								catch
								{
									// nothing to do, just ignore and continue if we could not convert it to a valid height
								}
							}
							break;

						default:
							{
								_FireEvent(eWebViewNavigateMonitorEvent.Unknown, e, e.Url, protocol, host, uri, query);
							}
							break;
					}

					break;

				default:
					// Navigation is not cancelled here; subscribers receive the original arguments
					// and may set Cancel themselves.
					_FireEvent(eWebViewNavigateMonitorEvent.OpenUrl, e, e.Url, protocol, host, uri, query);
					break;
			}
		}

		// -----------------------------------------------
		private void _FireEvent(
			eWebViewNavigateMonitorEvent myEvent,
			WebNavigatingEventArgs myOriginalArgs,
			object myContext,
			string myProtocol,
			string myHost,
			string myUri,
			string myQuery
		)
		{
			// With no subscribers, nothing is raised and no arguments are built.
			if (Event != null)
			{
				CWebViewNavigateMonitorEventArgs monitorEventArgs = new CWebViewNavigateMonitorEventArgs(
					myEvent,
					myOriginalArgs,
					myContext,
					myProtocol,
					myHost,
					myUri,
					myQuery
				);

				Event(this, monitorEventArgs);
			}
		}

		// -----------------------------------------------
		// Object Properties
		public WebView WebView
		{
			get { return m_webView; }
		}

		// -----------------------------------------------
		// Object Events
		public event CWebViewNavigateMonitorEvent Event;

		// -----------------------------------------------
		// object members
		private WebView m_webView;


		/// <summary>
		/// The "//" after the colon is optional, so "javascript:" links still match; the host stops
		/// at the first slash or whitespace, and the path runs up to any question mark.
		/// </summary>
		private static Regex s_regexUrlParser = new Regex("^(?<protocol>\\S+):(//)?(?<host>[^/\\s]+)?(?<uri>[^?]*)?(\\?(?<query>.*)?)?", RegexOptions.Compiled | RegexOptions.IgnoreCase);
	}
}
