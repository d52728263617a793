/*
 * Tests the settings library on its own with a subclass that has two defaults. Some tests use a
 * temporary configuration file; others use a source whose Load finishes only when the test
 * completes it. These tests check saving and reading back, writing missing defaults, falling back
 * on values that cannot be read, and ignoring stored keys that have no default. They are not in
 * the "app" collection and do not touch the app's CSettings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Braletia.Tools.Settings;
using Xunit;

namespace DebateTimer.Tests
{
    public class SettingsLibraryTests
    {
        class CFileSettings : CSettingsBase
        {
            /// <summary>
            /// The Pause default is given as the number 90000, which a TimeSpan property reads as
            /// milliseconds, so it equals 90 seconds.
            /// </summary>
            static readonly CSettingsProperties s_defaults = new CSettingsProperties(new[]
            {
                new CSettingsProperty("Count", typeof(int), 3),
                new CSettingsProperty("Pause", typeof(TimeSpan), 90000)
            });

            public CFileSettings(string myPath) : base(new CSettingsPropertiesSource(myPath), s_defaults) { }
            public CFileSettings(ICSettingsPropertiesSource mySource) : base(mySource, s_defaults) { }
        }

        /// <summary>A source whose load finishes only when the test lets it.</summary>
        class CLateSource : ICSettingsPropertiesSource
        {
            public readonly Dictionary<string, string> Stored = new Dictionary<string, string>();
            public readonly TaskCompletionSource<bool> Loaded = new TaskCompletionSource<bool>();
            /// <summary>
            /// A missing key reads as null instead of throwing.
            /// </summary>
            public string this[string myKey] { get => Stored.GetValueOrDefault(myKey); set => Stored[myKey] = value; }
            public int Count => Stored.Count;
            /// <summary>
            /// Keys returns a copy, so callers can change Stored while they go through the keys.
            /// </summary>
            public IEnumerable<string> Keys => Stored.Keys.ToList();
            public string FilePath => null;
            public void Remove(string myKey) { Stored.Remove(myKey); }
            public Task Load() { return Loaded.Task; }
            public Task Save() { return Task.CompletedTask; }
            public Task SaveAs(string myPath) { return Task.CompletedTask; }
        }

        static string NewConfig(string myAppSettings = null)
        {
            // A new GUID gives each test its own file. The file is written only when content is
            // passed, so calling NewConfig() alone gives a path with no file.
            string path = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid() + ".config");
            if (myAppSettings != null)
                File.WriteAllText(path, $"<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>{myAppSettings}</appSettings></configuration>");
            return path;
        }

        [Fact]
        public async Task Settings_are_saved_to_a_configuration_file_and_read_back_by_a_fresh_instance()
        {
            string path = NewConfig();
            var settings = new CFileSettings(path);
            Assert.Equal(3, (int)settings["Count"]);
            settings["Count"] = 8;
            Assert.True(await settings.Save());

            // A second instance on the same path reads the saved 8, and Pause still comes from its
            // default.
            var reread = new CFileSettings(path);
            Assert.Equal(8, (int)reread["Count"]);
            Assert.Equal(TimeSpan.FromSeconds(90), (TimeSpan)reread["Pause"]);
        }

        [Fact]
        public async Task Values_that_a_source_loads_late_are_kept_and_the_defaults_fill_in_the_rest()
        {
            var source = new CLateSource();
            source["Count"] = "7";
            // The constructor finishes on a pool thread before the source's Load task completes.
            // After SetResult, the loaded "7" is kept, and the missing Pause is written to the
            // source as "00:01:30".
            var settings = await Task.Run(() => new CFileSettings(source));
            source.Loaded.SetResult(true);
            Assert.Equal(7, (int)settings["Count"]);
            Assert.Equal("7", source["Count"]);
            Assert.Equal("00:01:30", source["Pause"]);
        }

        [Fact]
        public void A_missing_file_is_written_with_the_defaults()
        {
            string path = NewConfig();
            Assert.Equal(TimeSpan.FromSeconds(90), (TimeSpan)new CFileSettings(path)["Pause"]);
            // Reading from a path that has no file creates the file and writes each default in
            // text form.
            Assert.Contains("<add key=\"Pause\" value=\"00:01:30\" />", File.ReadAllText(path));
        }

        [Fact]
        public void A_stored_value_of_the_wrong_type_falls_back_to_its_default()
        {
            string path = NewConfig("<add key=\"Count\" value=\"many\" />");
            // "many" cannot be read as an int, so Count falls back to 3, and 3 is written back to
            // the file.
            Assert.Equal(3, (int)new CFileSettings(path)["Count"]);
            Assert.Contains("<add key=\"Count\" value=\"3\" />", File.ReadAllText(path));
        }

        [Fact]
        public void A_stored_key_with_no_default_is_not_loaded_until_added()
        {
            string path = NewConfig("<add key=\"Colour\" value=\"red\" />");
            var settings = new CFileSettings(path);
            // "Colour" is stored in the file but has no default, so the indexer throws. After Add,
            // the value read is the given default "blue", not the stored "red".
            Assert.Throws<NullReferenceException>(() => (object)settings["Colour"]);
            settings.Add("Colour", typeof(string), "blue");
            Assert.Equal("blue", (string)settings["Colour"]);
        }
    }
}
