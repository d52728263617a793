// STAND-IN for the phone's screen and Xamarin.Forms' Android renderer: it puts the app's pages on a
// 360 x 640 screen, sends Appearing/Disappearing as pages come to or leave the top, shows alerts,
// loads web views (no network: a page "loads" for a second) and plays the user's touches.
// It is not part of the app. The console (Launcher) and the tests drive it through the same calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidStandIn
{
	public class Screen
	{
		public const double Width = 360, Height = 640;
		public static Screen Current { get; } = new Screen();

		/// <summary>The app's data folder: STANDIN_DATA_DIR, else ~/.local/share/standin/PACKAGE.</summary>
		public static string DataFolder
		{
			get
			{
				return Environment.GetEnvironmentVariable("STANDIN_DATA_DIR")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "standin", Android.App.Application.Context.PackageName);
			}
		}

		static readonly List<string> s_deviceLog = new List<string>();

		/// <summary>What the phone's devices did, one line each, in order.</summary>
		public static string[] DeviceLog { get { lock (s_deviceLog) return s_deviceLog.ToArray(); } }

		public static void Device(string myLine)
		{
			lock (s_deviceLog) s_deviceLog.Add(myLine);
			Console.WriteLine("[device] " + myLine);
		}

		public static void Error(Exception myException)
		{
			while (myException is TargetInvocationException && myException.InnerException != null) myException = myException.InnerException;
			Console.WriteLine($"[error] {myException.GetType().Name}: {myException.Message}");
		}

		Application m_app;
		Page m_top;
		readonly HashSet<Element> m_attached = new HashSet<Element>();
		readonly Queue<AlertArguments> m_alerts = new Queue<AlertArguments>();
		readonly Dictionary<WebView, string> m_webLoaded = new Dictionary<WebView, string>();
		readonly Dictionary<ListView, int> m_listFirstRow = new Dictionary<ListView, int>();

		#region Showing the app
		internal void Show(Application myApp)
		{
			m_app = myApp;
			m_app.ModalPushed += (s, e) => _Refresh();
			m_app.ModalPopped += (s, e) => _Refresh();
			m_app.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Application.MainPage)) _Refresh(); };
			// Alerts are queued and printed, one line each, and stay open until Answer sets their
			// result, whereas Android's renderer shows a dialog. Alert reads the head of this
			// queue.
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) =>
			{
				m_alerts.Enqueue(args);
				Console.WriteLine($"[alert] {_Line(args.Title)}: {_Line(args.Message)} [{args.Accept}] [{args.Cancel}]");
			});
			_Refresh();
		}

		/// <summary>The top page: the top modal page, else the navigation page's current page.</summary>
		public Page TopPage
		{
			get
			{
				Page main = m_app?.MainPage;
				if (main == null) return null;
				if (main.Navigation.ModalStack.Count > 0) return main.Navigation.ModalStack.Last();
				return main is NavigationPage nav ? nav.CurrentPage : main;
			}
		}

		public AlertArguments Alert { get { return Looper.Main.Invoke(() => m_alerts.Count > 0 ? m_alerts.Peek() : null); } }

		void _Refresh()
		{
			if (m_app?.MainPage is NavigationPage nav && m_attached.Add(nav))
			{
				nav.Pushed += (s, e) => _Refresh();
				nav.Popped += (s, e) => _Refresh();
				nav.PoppedToRoot += (s, e) => _Refresh();
			}
			Page top = TopPage;
			if (top == m_top) return;
			Page old = m_top;
			m_top = top;
			old?.SendDisappearing();
			if (top == null) return;
			if (m_attached.Add(top))
			{
				top.DescendantAdded += (s, e) => _Attach(e.Element);
				_Attach(top);
			}
			// Each page that comes to the top is laid out to the fixed 360 by 640 rectangle,
			// unlike Android, which uses the device's own screen size.
			top.Layout(new Rectangle(0, 0, Width, Height));
			top.SendAppearing();
		}

		/// <summary>What a renderer does for each element: enable it, load web views, follow lists.</summary>
		void _Attach(Element myElement)
		{
			if (myElement is VisualElement visual) visual.IsPlatformEnabled = true;
			if (myElement is WebView web && m_attached.Add(web))
			{
				web.PropertyChanged += (s, e) => { if (e.PropertyName == WebView.SourceProperty.PropertyName) Looper.Main.Post(() => _Load(web)); };
				_Load(web);
			}
			if (myElement is ListView list && m_attached.Add(list))
			{
				m_listFirstRow[list] = Math.Max(0, _Rows(list).IndexOf(list.SelectedItem) - 2);
				list.ScrollToRequested += (s, e) => m_listFirstRow[list] = Math.Max(0, _Rows(list).IndexOf(((ITemplatedItemsListScrollToRequestedEventArgs)e).Item) - 2);
			}
			foreach (Element child in ((IElementController)myElement).LogicalChildren.ToList())
				_Attach(child);
		}

		void _Load(WebView myWebView)
		{
			if (!(myWebView.Source is UrlWebViewSource source) || source.Url == null) return;
			if (m_webLoaded.TryGetValue(myWebView, out string loaded) && loaded == source.Url) return;
			m_webLoaded[myWebView] = source.Url;
			var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, source.Url);
			myWebView.SendNavigating(navigating);
			if (navigating.Cancel) return;
			// No request goes out. One second after Navigating, unless it was cancelled, Navigated
			// reports Success on the UI thread, whereas Android loads the page and can report a
			// failure.
			new Timer(_ => Looper.Main.Post(() => myWebView.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, source.Url, WebNavigationResult.Success))), null, 1000, Timeout.Infinite);
		}
		#endregion

		#region Touches
		/// <summary>The top page's element with that name (x:Name or registered), or a toolbar item by its text.</summary>
		public object Find(string myName)
		{
			return Looper.Main.Invoke(() =>
			{
				Page page = TopPage;
				object found = page?.FindByName(myName)
					?? _Named(page).FirstOrDefault(x => x.StyleId == myName)
					?? (object)page?.ToolbarItems.FirstOrDefault(x => x.Text == myName);
				return found ?? throw new ArgumentException($"no element named '{myName}' on {page?.GetType().Name}");
			});
		}

		public void Tap(string myName)
		{
			_Do(myName, element =>
			{
				switch (element)
				{
					// Pressed, Released and Clicked are sent back to back in one UI-thread step,
					// where a real touch spreads them over time. Hold instead waits between
					// Pressed and Released and sends no Clicked.
					case IButtonController button: button.SendPressed(); button.SendReleased(); button.SendClicked(); break;
					case Switch toggle: toggle.IsToggled = !toggle.IsToggled; break;
					case ToolbarItem item: ((IMenuItemController)item).Activate(); break;
					case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
						foreach (TapGestureRecognizer tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) tap.SendTapped(view);
						break;
					default: throw new ArgumentException($"'{myName}' takes no tap");
				}
			});
		}

		public void Hold(string myName, double mySeconds)
		{
			if (!(Find(myName) is IButtonController button)) throw new ArgumentException($"'{myName}' is not a button");
			Looper.Main.Invoke(button.SendPressed);
			Wait(mySeconds);
			Looper.Main.Invoke(button.SendReleased);
			Looper.Main.Settle();
		}

		public void Type(string myName, string myText)
		{
			_Do(myName, element => ((Entry)element).Text = myText);
		}

		public void Pick(string myName, string myText)
		{
			_Do(myName, element =>
			{
				if (element is Picker picker)
				{
					int index = picker.Items.IndexOf(myText);
					picker.SelectedIndex = index >= 0 ? index : throw new ArgumentException($"'{myName}' has no item '{myText}'");
				}
				else
				{
					ListView list = (ListView)element;
					list.SelectedItem = _Rows(list).FirstOrDefault(x => x?.ToString() == myText) ?? throw new ArgumentException($"'{myName}' has no row '{myText}'");
				}
			});
		}

		public void Scroll(string myName, int myRows)
		{
			_Do(myName, element =>
			{
				ListView list = (ListView)element;
				var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
				int first = m_listFirstRow[list];
				// Scrolling sends only CellDisappearing, for the rows scrolled past, and never
				// CellAppearing, unlike Android's list. With ten rows, first row 0 and a scroll of
				// 3, rows 0 to 2 disappear and row 3 becomes first. A scroll of 20 makes rows 0 to
				// 9 disappear and stops at row 9.
				for (int row = first; row < Math.Min(first + myRows, cells.Count); row++)
					list.SendCellDisappearing(cells[row]);
				m_listFirstRow[list] = Math.Min(first + myRows, cells.Count - 1);
			});
		}

		public void Navigate(string myName, string myUrl)
		{
			_Do(myName, element =>
			{
				WebView web = (WebView)element;
				var source = new UrlWebViewSource { Url = myUrl };
				var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, myUrl);
				web.SendNavigating(navigating);
				if (navigating.Cancel) { Console.WriteLine($"[host] the web view did not follow {myUrl}: cancelled"); return; }
				m_webLoaded[web] = myUrl;
				web.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, myUrl, WebNavigationResult.Success));
			});
		}

		/// <summary>The hardware back button.</summary>
		public void Back()
		{
			// An open modal page that does not handle back is popped. With no modal open and the
			// main page not handling back, only a line is printed, where Android would finish the
			// activity.
			Looper.Main.Invoke(() =>
			{
				var modals = m_app.MainPage.Navigation.ModalStack;
				if (modals.Count > 0)
				{
					if (!modals.Last().SendBackButtonPressed()) modals.Last().Navigation.PopModalAsync();
				}
				else if (!m_app.MainPage.SendBackButtonPressed())
					Console.WriteLine("[host] back on the first page: the activity closes");
			});
			Looper.Main.Settle();
		}

		/// <summary>Time passes with the UI thread running.</summary>
		public void Wait(double mySeconds)
		{
			Thread.Sleep(TimeSpan.FromSeconds(mySeconds));
			Looper.Main.Settle();
		}

		/// <summary>Answers the open alert with its accept or cancel text, or yes/no.</summary>
		public void Answer(string myText)
		{
			Looper.Main.Invoke(() =>
			{
				AlertArguments alert = m_alerts.Count > 0 ? m_alerts.Peek() : throw new InvalidOperationException("no alert is open");
				bool accept = alert.Accept != null && (string.Equals(myText, alert.Accept, StringComparison.OrdinalIgnoreCase) || string.Equals(myText, "yes", StringComparison.OrdinalIgnoreCase));
				bool cancel = string.Equals(myText, alert.Cancel, StringComparison.OrdinalIgnoreCase) || string.Equals(myText, "no", StringComparison.OrdinalIgnoreCase);
				if (!accept && !cancel) throw new ArgumentException($"answer the alert with '{alert.Accept ?? alert.Cancel}' or '{alert.Cancel}'");
				m_alerts.Dequeue();
				alert.SetResult(accept);
			});
			Looper.Main.Settle();
		}

		void _Do(string myName, Action<object> myAction)
		{
			object element = Find(myName);
			Looper.Main.Invoke(() => myAction(element));
			Looper.Main.Settle();
		}

		static List<object> _Rows(ListView myList)
		{
			return myList.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
		}
		#endregion

		#region The console
		/// <summary>Runs one console line; errors print one line.</summary>
		public void Execute(string myLine)
		{
			string[] words = myLine.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return;
			try
			{
				if (Alert != null) { Answer(myLine.Trim()); return; }
				switch (words[0])
				{
					case "show": Console.Write(Describe()); break;
					case "tap": Tap(words[1]); break;
					case "hold": Hold(words[1], double.Parse(words[2])); break;
					case "type": Type(words[1], words.Length > 2 ? words[2] : ""); break;
					case "pick": Pick(words[1], words[2]); break;
					case "scroll": Scroll(words[1], int.Parse(words[2])); break;
					case "navigate": Navigate(words[1], words[2]); break;
					case "back": Back(); break;
					case "wait": Wait(double.Parse(words[1])); break;
					default: throw new ArgumentException($"unknown command '{words[0]}'");
				}
			}
			catch (IndexOutOfRangeException) { Console.WriteLine($"[error] '{words[0]}' needs more words"); }
			catch (Exception ex) { Error(ex); }
		}

		/// <summary>The top page: its type and title, then each named element with its state.</summary>
		public string Describe()
		{
			return Looper.Main.Invoke(() =>
			{
				Page page = TopPage;
				var text = new StringBuilder($"{page.GetType().Name} \"{page.Title}\"\n");
				foreach (Element element in _Named(page))
					text.Append($"  {element.StyleId}: {_State(element)}{(_IsShown(element) ? "" : " [hidden]")}\n");
				foreach (ToolbarItem item in page.ToolbarItems)
					text.Append($"  toolbar: {item.Text}\n");
				return text.ToString();
			});
		}

		/// <summary>The state that show prints for an element, as the user sees it.</summary>
		public string State(string myName)
		{
			object element = Find(myName);
			return Looper.Main.Invoke(() => _State((Element)element));
		}

		static IEnumerable<Element> _Named(Element myRoot)
		{
			if (myRoot == null) yield break;
			foreach (Element child in ((IElementController)myRoot).LogicalChildren)
			{
				if (child.StyleId != null) yield return child;
				foreach (Element named in _Named(child)) yield return named;
			}
		}

		static bool _IsShown(Element myElement)
		{
			for (Element e = myElement; e != null; e = e.Parent)
				if (e is VisualElement visual && !visual.IsVisible) return false;
			return true;
		}

		static string _State(Element myElement)
		{
			switch (myElement)
			{
				case Button button: return _Line(button.Text) + (button.BorderColor.IsDefault ? "" : $" [border {_ColorName(button.BorderColor)}]");
				case ImageButton imageButton: return "image " + _ImageName(imageButton.Source);
				case Image image: return "image " + _ImageName(image.Source);
				case Switch toggle: return toggle.IsToggled ? "on" : "off";
				case Entry entry: return entry.Text;
				case Picker picker: return picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "(nothing picked)";
				case ListView list: return "selected " + (list.SelectedItem?.ToString() ?? "(none)");
				case WebView web:
					string height = web.HeightRequest >= 0 ? $"[height {web.HeightRequest}] " : "";
					if (_WebUrl(web) == null && web.Source is HtmlWebViewSource html) return height + "html " + _Line(html.Html);
					return height + "url " + (_WebUrl(web) ?? (web.Source as UrlWebViewSource)?.Url);
				case ActivityIndicator spinner: return spinner.IsRunning ? "running" : "stopped";
				case Label label: return _Line(label.Text) + (label.TextColor.IsDefault ? "" : $" [colour {_ColorName(label.TextColor)}]");
				default: return "";
			}
		}

		static string _WebUrl(WebView myWebView)
		{
			return Current.m_webLoaded.TryGetValue(myWebView, out string url) ? url : null;
		}

		static string _Line(string myText) { return myText?.Replace("\n", " | "); }

		static readonly Dictionary<string, string> s_colorNames = typeof(Color).GetFields(BindingFlags.Public | BindingFlags.Static)
			.Where(x => x.FieldType == typeof(Color)).GroupBy(x => ((Color)x.GetValue(null)).ToHex()).ToDictionary(x => x.Key, x => x.First().Name);

		static string _ColorName(Color myColor)
		{
			return s_colorNames.TryGetValue(myColor.ToHex(), out string name) ? name : myColor.ToHex();
		}

		static Dictionary<string, string> s_images;

		/// <summary>The embedded image file that an image source shows, found by its bytes.</summary>
		static string _ImageName(ImageSource mySource)
		{
			switch (mySource)
			{
				case null: return "(none)";
				case FileImageSource file: return string.IsNullOrEmpty(file.File) ? "(none)" : file.File;
				case StreamImageSource stream:
					if (s_images == null)
					{
						s_images = new Dictionary<string, string>();
						foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(x => !x.IsDynamic))
							foreach (string resource in assembly.GetManifestResourceNames().Where(x => x.EndsWith(".png")))
								using (Stream data = assembly.GetManifestResourceStream(resource))
									s_images.TryAdd(Convert.ToBase64String(_Bytes(data)), resource.Substring(resource.IndexOf(".Graphics.") + ".Graphics.".Length));
					}
					using (Stream data = stream.Stream(CancellationToken.None).Result)
						return data == null ? "(missing)" : s_images.TryGetValue(Convert.ToBase64String(_Bytes(data)), out string name) ? name : "(unknown)";
				default: return mySource.ToString();
			}
		}

		static byte[] _Bytes(Stream myStream)
		{
			using (var memory = new MemoryStream()) { myStream.CopyTo(memory); return memory.ToArray(); }
		}
		#endregion
	}
}
