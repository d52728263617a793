using System;
using System.IO;
using Braletia.Tools.Settings;
using Xunit;

namespace DebateTimer.Tests
{
    public class SettingsLibraryTests
    {
        class CFileSettings : CSettingsBase
        {
            static readonly CSettingsProperties s_defaults = new CSettingsProperties(new[]
            {
                new CSettingsProperty("Count", typeof(int), 3),
                new CSettingsProperty("Pause", typeof(TimeSpan), 90000)
            });

            public CFileSettings(string myPath) : base(new CSettingsPropertiesSource(myPath, "appSettings"), s_defaults) { }
        }

        static string NewConfig(string myAppSettings = null)
        {
            string path = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid() + ".config");
            if (myAppSettings != null)
                File.WriteAllText(path, $"<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>{myAppSettings}</appSettings></configuration>");
            return path;
        }

        [Fact]
        public async System.Threading.Tasks.Task Settings_are_saved_to_a_configuration_file_and_read_back_by_a_fresh_instance()
        {
            string path = NewConfig();
            var settings = new CFileSettings(path);
            Assert.Equal(3, (int)settings["Count"]);
            settings["Count"] = 8;
            Assert.True(await settings.Save());

            var reread = new CFileSettings(path);
            Assert.Equal(8, (int)reread["Count"]);
            Assert.Equal(TimeSpan.FromSeconds(90), (TimeSpan)reread["Pause"]);
        }

        [Fact]
        public void A_missing_file_is_written_with_the_defaults()
        {
            string path = NewConfig();
            Assert.Equal(TimeSpan.FromSeconds(90), (TimeSpan)new CFileSettings(path)["Pause"]);
            Assert.Contains("<add key=\"Pause\" value=\"00:01:30\" />", File.ReadAllText(path));
        }

        [Fact]
        public void A_stored_value_of_the_wrong_type_falls_back_to_its_default()
        {
            string path = NewConfig("<add key=\"Count\" value=\"many\" />");
            Assert.Equal(3, (int)new CFileSettings(path)["Count"]);
            Assert.Contains("<add key=\"Count\" value=\"3\" />", File.ReadAllText(path));
        }

        [Fact]
        public void A_stored_key_with_no_default_is_not_loaded_until_added()
        {
            string path = NewConfig("<add key=\"Colour\" value=\"red\" />");
            var settings = new CFileSettings(path);
            Assert.Throws<NullReferenceException>(() => (object)settings["Colour"]);
            settings.Add("Colour", typeof(string), "blue");
            Assert.Equal("blue", (string)settings["Colour"]);
        }
    }
}
