// STAND-IN for the Android launcher: creates the [Activity(MainLauncher = true)] class on the UI
// thread and calls its OnCreate, then reads the user's commands (see Screen) from standard input;
// end of input quits. It is not part of the app.
using System;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace AndroidStandIn
{
	public static class Launcher
	{
		static readonly object s_lock = new object();

		public static Android.App.Activity Activity { get; private set; }

		/// <summary>Starts the app once per process and returns its screen.</summary>
		public static Screen Launch()
		{
			lock (s_lock)
			{
				if (Activity == null)
				{
					Type main = AppDomain.CurrentDomain.GetAssemblies().Where(x => !x.IsDynamic).SelectMany(x => x.GetTypes())
						.Single(x => x.GetCustomAttribute<Android.App.ActivityAttribute>()?.MainLauncher == true);
					Looper.Main.Invoke(() =>
					{
						Activity = (Android.App.Activity)System.Activator.CreateInstance(main);
						Android.App.Application.Context = Activity;
						Activity.PerformCreate(null);
					});
					Looper.Main.Settle();
				}
				return Screen.Current;
			}
		}

		public static void Main(string[] args)
		{
			Launch();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				Screen.Current.Execute(line);
			}
			Looper.Main.Invoke(() => Application.Current.SendSleepAsync()).Wait();
		}
	}
}
