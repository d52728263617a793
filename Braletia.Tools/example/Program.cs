/*
 * Defines a typed settings class and runs it once against a real file. CExampleSettings names
 * three settings, gives each a type and a default, and binds them to the appSettings section of
 * the configuration file at the given path. Its properties read and write through the base class's
 * indexer, looked up by setting name. Main picks the file and prints the three values. It then
 * increments RunCount, awaits Save, and builds a second instance on the same path to read RunCount
 * back. Last, it prints the method name that Debug.GetStackFrame reports from a helper.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Braletia.Tools.Settings;

namespace Braletia.Tools.Example
{
	/// <summary>Settings with defaults, kept in the appSettings section of a configuration file.</summary>
	public class CExampleSettings : CSettingsBase
	{
		protected const string _DEFAULT_STRING_SETTINGS_NAME_GREETING = "Greeting";
		protected const string _DEFAULT_STRING_SETTINGS_NAME_RUN_COUNT = "RunCount";
		protected const string _DEFAULT_STRING_SETTINGS_NAME_REMINDER = "Reminder_DurationMS";

		protected static CSettingsProperties _DEFAULT_PROPERTIES = new CSettingsProperties(new CSettingsProperty[]
		{
			new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_GREETING, typeof(string), "Hello"),
			new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_RUN_COUNT, typeof(int), 0),
			new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_REMINDER, typeof(TimeSpan), 90000)
		});

		public CExampleSettings(string myFilePath) : base(new CSettingsPropertiesSource(myFilePath, "appSettings"), _DEFAULT_PROPERTIES)
		{
		}

		public string Greeting { get { return this[_DEFAULT_STRING_SETTINGS_NAME_GREETING]; } set { this[_DEFAULT_STRING_SETTINGS_NAME_GREETING] = value; } }
		public int RunCount { get { return this[_DEFAULT_STRING_SETTINGS_NAME_RUN_COUNT]; } set { this[_DEFAULT_STRING_SETTINGS_NAME_RUN_COUNT] = value; } }
		/// <summary>
		/// Reminder has no setter, so this class can read it but offers no way to change it.
		/// </summary>
		public TimeSpan Reminder { get { return this[_DEFAULT_STRING_SETTINGS_NAME_REMINDER]; } }
	}

	public static class Program
	{
		/// <summary>Usage: dotnet run --project Braletia.Tools/example [CONFIG FILE]</summary>
		public static async Task Main(string[] args)
		{
			// Debug output goes to the trace listeners; this one writes it to the console.
			Trace.Listeners.Add(new ConsoleTraceListener());
			// Without an argument, every run uses the same file in the temp folder.
			string path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "settings-example.config");

			CExampleSettings settings = new CExampleSettings(path);
			Console.WriteLine($"{path}: Greeting={settings.Greeting} RunCount={settings.RunCount} Reminder={settings.Reminder}");

			// Save is awaited before the second instance is built, so the read-back comes after
			// the write has finished.
			settings.RunCount = settings.RunCount + 1;
			await settings.Save();
			Debug.DebugLog($"saved RunCount={settings.RunCount}");

			CExampleSettings reread = new CExampleSettings(path);
			Console.WriteLine($"read back in a fresh instance: RunCount={reread.RunCount}");
			_ShowCaller();
		}

		static void _ShowCaller()
		{
			// The frame above this method's caller, with async plumbing skipped.
			Console.WriteLine("GetStackFrame from _ShowCaller names: " + Debug.GetStackFrame().GetMethod().Name);
		}
	}
}
