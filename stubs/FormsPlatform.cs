// STAND-IN for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android): Forms.Init,
// FormsAppCompatActivity, and the platform services that Xamarin.Forms.Core asks for (one UI thread,
// timers, a ticker for animations, named and native sizes, the stored Application.Properties).
// It is not part of the app; text is measured with a fixed glyph width and line height.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AndroidStandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(Android.Content.Context myActivity, Android.OS.Bundle myBundle)
		{
			// Always a phone here, whereas Xamarin.Forms on Android picks phone or tablet from the
			// device's screen.
			Device.SetIdiom(TargetIdiom.Phone);
			Device.SetFlags(new List<string>());
			Device.Info = new StandInDeviceInfo();
			Device.PlatformServices = new StandInPlatformServices();
			DependencyService.Register<ISystemResourcesProvider, StandInResourcesProvider>();
			DependencyService.Register<IDeserializer, StandInDeserializer>();
			IsInitialized = true;
		}
	}

	class StandInDeviceInfo : DeviceInfo
	{
		public override Size PixelScreenSize => new Size(Screen.Width, Screen.Height);
		public override Size ScaledScreenSize => PixelScreenSize;
		/// <summary>
		/// One pixel per unit here, so scaled and pixel sizes match, whereas Android scales by the
		/// display's density.
		/// </summary>
		public override double ScalingFactor => 1;
	}

	class StandInResourcesProvider : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources() { return new ResourceDictionary(); }
	}

	/// <summary>Keeps Application.Properties in a file in the app's data folder.</summary>
	class StandInDeserializer : IDeserializer
	{
		static string PropertyStore { get { return Path.Combine(Screen.DataFolder, "PropertyStore.forms"); } }

		public Task<IDictionary<string, object>> DeserializePropertiesAsync()
		{
			IDictionary<string, object> properties = null;
			if (File.Exists(PropertyStore))
			{
				using (FileStream stream = File.OpenRead(PropertyStore))
					properties = (IDictionary<string, object>)new DataContractSerializer(typeof(Dictionary<string, object>)).ReadObject(stream);
			}
			return Task.FromResult(properties);
		}

		public Task SerializePropertiesAsync(IDictionary<string, object> myProperties)
		{
			Directory.CreateDirectory(Screen.DataFolder);
			using (FileStream stream = File.Create(PropertyStore))
				new DataContractSerializer(typeof(Dictionary<string, object>)).WriteObject(stream, new Dictionary<string, object>(myProperties));
			return Task.CompletedTask;
		}
	}

	class StandInTicker : Ticker
	{
		Timer m_timer;
		protected override void EnableTimer() { m_timer = new Timer(_ => Looper.Main.Post(() => SendSignals()), null, 16, 16); }
		protected override void DisableTimer() { m_timer?.Dispose(); m_timer = null; }
	}

	class StandInPlatformServices : IPlatformServices
	{
		const double GlyphWidth = 0.55, LineHeight = 1.2;

		public bool IsInvokeRequired => !Looper.Main.IsCurrent;
		public string RuntimePlatform => Device.Android;
		/// <summary>
		/// Always Light, unlike Android, which reports the system's dark or light mode.
		/// </summary>
		public OSAppTheme RequestedTheme => OSAppTheme.Light;

		public void BeginInvokeOnMainThread(Action myAction) { Looper.Main.Post(myAction); }
		public Ticker CreateTicker() { return new StandInTicker(); }
		public Assembly[] GetAssemblies() { return AppDomain.CurrentDomain.GetAssemblies(); }
		public string GetHash(string myInput) { return GetMD5Hash(myInput); }
		public string GetMD5Hash(string myInput) { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(myInput))); }
		public Color GetNamedColor(string myName) { return Color.Default; }
		/// <summary>
		/// Throws here, whereas Android fetches the URI over the network.
		/// </summary>
		public Task<Stream> GetStreamAsync(Uri myUri, CancellationToken myToken) { throw new NotSupportedException("no network"); }
		/// <summary>
		/// Isolated storage is not offered here either, unlike the Android platform.
		/// </summary>
		public IIsolatedStorageFile GetUserStoreForApplication() { throw new NotSupportedException(); }
		public void OpenUriAction(Uri myUri) { Screen.Device("open " + myUri); }
		public void QuitApplication() { Environment.Exit(0); }

		public void StartTimer(TimeSpan myInterval, Func<bool> myCallback)
		{
			Timer timer = null;
			timer = new Timer(_ => Looper.Main.Post(() => { if (!myCallback()) timer.Dispose(); }), null, myInterval, myInterval);
		}

		public double GetNamedSize(NamedSize mySize, Type myTargetElementType, bool myUseOldSizes)
		{
			switch (mySize)
			{
				case NamedSize.Micro: return 10;
				case NamedSize.Small: return 14;
				case NamedSize.Medium: return 17;
				case NamedSize.Large: return 22;
				case NamedSize.Caption: return 12;
				case NamedSize.Title: return 24;
				case NamedSize.Header: return 96;
				case NamedSize.Body:
				case NamedSize.Subtitle: return 16;
				default: return 14;
			}
		}

		/// <summary>
		/// Text views: each glyph is 0.55 of the font size wide and each line 1.2 of it high, words
		/// wrap at the width constraint. Other views get a fixed native size.
		/// </summary>
		public SizeRequest GetNativeSize(VisualElement myView, double myWidthConstraint, double myHeightConstraint)
		{
			string text = null;
			double fontSize = -1;
			Thickness chrome = new Thickness(0);
			switch (myView)
			{
				case Button button:
					text = button.Text; fontSize = button.FontSize;
					// A button with no padding of its own has Android's default button padding.
					Thickness padding = button.Padding == default(Thickness) ? new Thickness(16, 10) : button.Padding;
					double border = Math.Max(0, button.BorderWidth);
					chrome = new Thickness(padding.Left + border, padding.Top + border, padding.Right + border, padding.Bottom + border);
					break;
				case Label label: text = label.Text; fontSize = label.FontSize; break;
				case Entry entry: text = string.IsNullOrEmpty(entry.Text) ? "0000" : entry.Text; fontSize = entry.FontSize; chrome = new Thickness(4, 8); break;
				case Picker picker: text = picker.SelectedItem == null ? "0000" : picker.ItemDisplayBinding == null ? picker.SelectedItem.ToString() : picker.Items[picker.SelectedIndex]; fontSize = picker.FontSize; chrome = new Thickness(4, 8); break;
				case Switch _: return new SizeRequest(new Size(51, 31));
				case ActivityIndicator _: return new SizeRequest(new Size(40, 40));
				case Image _:
				// Images get a 1 by 1 size whatever they show, where Android measures the loaded
				// bitmap.
				case ImageButton _: return new SizeRequest(new Size(1, 1));
				default:
					// Any other view takes the width constraint, or the screen's 360 when it is
					// unbounded, and the height constraint, or 200, instead of a measured native
					// size.
					return new SizeRequest(new Size(double.IsInfinity(myWidthConstraint) ? Screen.Width : myWidthConstraint, double.IsInfinity(myHeightConstraint) ? 200 : myHeightConstraint));
			}
			if (fontSize <= 0) fontSize = GetNamedSize(NamedSize.Default, myView.GetType(), false);
			double glyph = fontSize * GlyphWidth;
			double available = myWidthConstraint - chrome.HorizontalThickness;
			// Sizes come from the text, not from a native view. A 14-point label "ab cd" under a
			// width of 30 gets glyphs 7.7 wide and 3 columns. That wraps into "ab" and "cd", so
			// the label is 15.4 wide and 33.6 high. An unbounded width keeps each paragraph on one
			// line.
			int columns = double.IsInfinity(available) ? int.MaxValue : Math.Max(1, (int)(available / glyph));
			List<string> lines = _Wrap(text ?? "", columns);
			double width = lines.Max(x => x.Length) * glyph + chrome.HorizontalThickness;
			double height = lines.Count * fontSize * LineHeight + chrome.VerticalThickness;
			return new SizeRequest(new Size(width, height));
		}

		static List<string> _Wrap(string myText, int myColumns)
		{
			var lines = new List<string>();
			foreach (string paragraph in myText.Split('\n'))
			{
				string line = "";
				foreach (string word in paragraph.Split(' '))
				{
					string next = line.Length == 0 ? word : line + " " + word;
					if (next.Length <= myColumns) { line = next; continue; }
					if (line.Length > 0) lines.Add(line);
					line = word;
					while (line.Length > myColumns) { lines.Add(line.Substring(0, myColumns)); line = line.Substring(myColumns); }
				}
				lines.Add(line);
			}
			return lines;
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public class FormsAppCompatActivity : global::Android.App.Activity
	{
		public static int TabLayoutResource { get; set; }
		public static int ToolbarResource { get; set; }

		/// <summary>Sends Start to the app and puts its main page on the stand-in's screen.</summary>
		protected void LoadApplication(Application myApplication)
		{
			if (!Forms.IsInitialized)
				throw new InvalidOperationException("Call Forms.Init before LoadApplication");
			myApplication.SendStart();
			Screen.Current.Show(myApplication);
		}
	}
}

namespace AndroidStandIn
{
	/// <summary>The UI thread: one thread running posted work in order, with its SynchronizationContext.</summary>
	public sealed class Looper : SynchronizationContext
	{
		public static Looper Main { get; } = new Looper();

		readonly BlockingCollection<Action> m_queue = new BlockingCollection<Action>();
		readonly Thread m_thread;
		int m_busy;
		long m_lastWorkTicks;

		Looper()
		{
			m_thread = new Thread(_Loop) { IsBackground = true, Name = "UI thread" };
			m_thread.Start();
		}

		public bool IsCurrent => Thread.CurrentThread == m_thread;

		public override void Post(SendOrPostCallback myCallback, object myState) { Post(() => myCallback(myState)); }
		public override void Send(SendOrPostCallback myCallback, object myState) { Invoke(() => { myCallback(myState); return 0; }); }
		public override SynchronizationContext CreateCopy() { return this; }

		public void Post(Action myAction) { m_queue.Add(myAction); }

		/// <summary>Runs the function on the UI thread and waits for it; its exception is thrown here.</summary>
		public T Invoke<T>(Func<T> myFunction)
		{
			if (IsCurrent) return myFunction();
			var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
			m_queue.Add(() =>
			{
				try { done.SetResult(myFunction()); }
				catch (Exception ex) { done.SetException(ex); }
			});
			return done.Task.GetAwaiter().GetResult();
		}

		public void Invoke(Action myAction) { Invoke(() => { myAction(); return 0; }); }

		/// <summary>
		/// Waits until the UI thread has had nothing to do for a short while and no work waits in the
		/// thread pool, where the app hands work on to the UI thread (at most 5 s).
		/// </summary>
		public void Settle(int myQuietMilliseconds = 200)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(5);
			while (DateTime.UtcNow < end)
			{
				Thread.Sleep(20);
				if (m_queue.Count == 0 && m_busy == 0 && ThreadPool.PendingWorkItemCount == 0 && DateTime.UtcNow.Ticks - Interlocked.Read(ref m_lastWorkTicks) > myQuietMilliseconds * TimeSpan.TicksPerMillisecond)
					return;
			}
		}

		void _Loop()
		{
			SetSynchronizationContext(this);
			foreach (Action action in m_queue.GetConsumingEnumerable())
			{
				m_busy = 1;
				try { action(); }
				catch (Exception ex) { Screen.Error(ex); }
				m_busy = 0;
				Interlocked.Exchange(ref m_lastWorkTicks, DateTime.UtcNow.Ticks);
			}
		}
	}
}
