// STAND-IN for the Android API (Mono.Android) that DebateTimer.Droid calls: called members only.
// No Android SDK, device or emulator exists on this machine; the devices (vibrator, ringtone,
// click sound, screen) print what they do, one line each, through AndroidStandIn.Screen.Device.
using System;
using System.IO;
using System.Xml.Linq;
using AndroidStandIn;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
		public Android.Content.PM.LaunchMode LaunchMode { get; set; }
	}

	public class Activity : Android.Content.Context
	{
		public Android.Views.Window Window { get; } = new Android.Views.Window();
		private readonly Android.Views.View m_contentView = new Android.Views.View();

		/// <summary>
		/// Always returns true and changes nothing, unlike Android, which can refuse the feature.
		/// </summary>
		public bool RequestWindowFeature(Android.Views.WindowFeatures myFeature) { return true; }
		/// <summary>
		/// Does nothing here, unlike Android, which applies the theme to the activity.
		/// </summary>
		public void SetTheme(int myResId) { }
		protected virtual void OnCreate(Android.OS.Bundle mySavedInstanceState) { }
		internal void PerformCreate(Android.OS.Bundle myBundle) { OnCreate(myBundle); }

		public Android.Views.View FindViewById(int myId)
		{
			// Only the content id finds a view, unlike Android, which searches the activity's view
			// hierarchy.
			return myId == Android.Resource.Id.Content ? m_contentView : null;
		}
	}

	public static class Application
	{
		/// <summary>The application context: the launched activity.</summary>
		public static Android.Content.Context Context { get; internal set; }
	}
}

namespace Android.Content
{
	public class Context
	{
		public const string VibratorService = "vibrator";
		private static readonly Android.OS.Vibrator s_vibrator = new Android.OS.Vibrator();

		public object GetSystemService(string myName) { return myName == VibratorService ? s_vibrator : null; }
		public Android.Content.PM.PackageManager PackageManager { get; } = new Android.Content.PM.PackageManager();
		public string PackageName { get { return Android.Content.PM.PackageManager.Manifest.Attribute("package")?.Value; } }
		public Android.Content.Res.AssetManager Assets { get; } = new Android.Content.Res.AssetManager();
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }
	public enum LaunchMode { Multiple = 0, SingleTop = 1 }
	[Flags]
	public enum PackageInfoFlags { None = 0 }

	public class PackageInfo
	{
		public int VersionCode { get; internal set; }
		public string VersionName { get; internal set; }
	}

	/// <summary>Reads the app's AndroidManifest.xml, which the build copies beside the program.</summary>
	public class PackageManager
	{
		private static readonly XNamespace s_android = "http://schemas.android.com/apk/res/android";
		internal static XElement Manifest { get { return XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml")).Root; } }

		public PackageInfo GetPackageInfo(string myPackageName, PackageInfoFlags myFlags)
		{
			XElement manifest = Manifest;
			// A package name that differs throws InvalidOperationException here, whereas Android
			// throws PackageManager.NameNotFoundException.
			if (manifest.Attribute("package")?.Value != myPackageName)
				throw new InvalidOperationException("Package not installed: " + myPackageName);
			return new PackageInfo
			{
				VersionCode = int.Parse(manifest.Attribute(s_android + "versionCode").Value),
				VersionName = manifest.Attribute(s_android + "versionName").Value
			};
		}
	}
}

namespace Android.Content.Res
{
	/// <summary>Opens the files under the app's Assets folder, which the build copies beside the program.</summary>
	public class AssetManager
	{
		public Stream Open(string myFileName)
		{
			return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", myFileName));
		}
	}
}

namespace Android.Graphics
{
}

namespace Android.Net
{
	public class Uri
	{
		public string Path { get; internal set; }
		public override string ToString() { return Path; }
	}
}

namespace Android.Media
{
	public enum RingtoneType { Ringtone = 1, Notification = 2, Alarm = 4, All = 7 }

	public class Ringtone : IDisposable
	{
		private readonly RingtoneType m_type;
		internal Ringtone(RingtoneType myType) { m_type = myType; }
		public void Play() { Screen.Device($"ringtone {m_type} play"); }
		public void Stop() { Screen.Device($"ringtone {m_type} stop"); }
		public void Dispose() { }
	}

	public static class RingtoneManager
	{
		public static Android.Net.Uri GetDefaultUri(RingtoneType myType)
		{
			return new Android.Net.Uri { Path = "content://settings/system/" + myType };
		}

		public static Ringtone GetRingtone(Android.Content.Context myContext, Android.Net.Uri myUri)
		{
			return new Ringtone(Enum.Parse<RingtoneType>(myUri.Path.Substring(myUri.Path.LastIndexOf('/') + 1)));
		}
	}
}

namespace Android.OS
{
	public class Bundle
	{
	}

	public enum BuildVersionCodes { O = 26, Q = 29 }

	public static class Build
	{
		public static class VERSION
		{
			/// <summary>
			/// Always Q here, whereas Android reports the device's own API level.
			/// </summary>
			public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.Q; } }
		}
	}

	public class VibrationEffect
	{
		public long Milliseconds { get; private set; }
		/// <summary>
		/// The amplitude is ignored here, while Android checks it and vibrates at that strength.
		/// </summary>
		public static VibrationEffect CreateOneShot(long myMilliseconds, int myAmplitude)
		{
			return new VibrationEffect { Milliseconds = myMilliseconds };
		}
	}

	public class Vibrator : IDisposable
	{
		/// <summary>
		/// Always true here, whereas Android reports whether the device has a vibrator.
		/// </summary>
		public bool HasVibrator { get { return true; } }
		public void Vibrate(long myMilliseconds) { Screen.Device($"vibrate {myMilliseconds} ms"); }
		public void Vibrate(VibrationEffect myEffect) { Vibrate(myEffect.Milliseconds); }
		public void Dispose() { }
	}
}

namespace Android.Views
{
	public enum WindowFeatures { ActionBar = 8 }
	public enum SoundEffects { Click = 0 }
	[Flags]
	public enum WindowManagerFlags { KeepScreenOn = 0x80 }

	public class Window
	{
		public WindowManagerFlags Flags { get; private set; }

		public void SetFlags(WindowManagerFlags myFlags, WindowManagerFlags myMask)
		{
			Flags = (Flags & ~myMask) | (myFlags & myMask);
			if ((myMask & WindowManagerFlags.KeepScreenOn) != 0)
				Screen.Device((Flags & WindowManagerFlags.KeepScreenOn) != 0 ? "keep screen on" : "screen may sleep");
		}
	}

	public class View
	{
		public void PlaySoundEffect(SoundEffects mySound)
		{
			Screen.Device(mySound.ToString().ToLowerInvariant());
		}
	}
}

namespace Android
{
	public static class Resource
	{
		public static class Id
		{
			public const int Content = 16908290;
		}
	}
}
