/*
 * Stores settings in an appSettings-style section of a .NET configuration file through
 * System.Configuration. The parameterless constructor opens the running application's own config
 * file. The path constructors map any file and pick a section by name, falling back to
 * appSettings. Values are read and written as strings in the in-memory section and reach disk only
 * when Save or SaveAs is called.
 */
using System;
using System.Threading.Tasks;
using System.Configuration;

namespace Braletia.Tools.Settings
{
	public class CSettingsPropertiesSource : ICSettingsPropertiesSource
	{
		private const string _DEFAULT_STRING_CONFIGURATION_SECTION_NAME_APP_SETTINGS = "appSettings";
		private Configuration m_config;
		private AppSettingsSection m_appSettings;
		private string m_settingSectionName;

		public CSettingsPropertiesSource()
		{
			m_config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
			m_appSettings = m_config.AppSettings;
			_Init(_DEFAULT_STRING_CONFIGURATION_SECTION_NAME_APP_SETTINGS);
		}

		/// <summary>
		/// A single argument is the configuration file's path; its appSettings section is used.
		/// </summary>
		public CSettingsPropertiesSource(string myFilePath) : this(myFilePath, _DEFAULT_STRING_CONFIGURATION_SECTION_NAME_APP_SETTINGS)
		{
		}

		public CSettingsPropertiesSource(string myFilePath, string mySettingsSectionName = "appSettings") 
		{ 
			var fileMap = new ExeConfigurationFileMap();
			if (mySettingsSectionName == null)
				mySettingsSectionName = _DEFAULT_STRING_CONFIGURATION_SECTION_NAME_APP_SETTINGS;

			fileMap.ExeConfigFilename = myFilePath;
			m_config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
			// GetSection returns null when the file lacks the section, and the cast throws
			// InvalidCastException if the section is of another type.
			m_appSettings = (AppSettingsSection)m_config.GetSection(mySettingsSectionName);
			_Init(mySettingsSectionName);
		}

		private void _Init(string mySectionName)
		{
			// The name is kept so Save can tell ConfigurationManager which section to reload.
			m_settingSectionName = mySectionName;
		}

		#region === Public Instance properties ===

		public System.Collections.Generic.IEnumerable<string> Keys { get { return m_appSettings.Settings.AllKeys; } }

		public int Count { get { return m_appSettings.Settings.Count; } }
		#endregion

		#region === Public Instance Methods ===
		public void Remove(string myKey)
		{
			try
			{
				m_appSettings.Settings.Remove(myKey);
			}
			catch
			{
			}
		}

		public string this[string myKey]
		{
			get
			{
				// A missing key makes Settings[myKey] null, so reading .Value throws; the catch
				// turns that into a null result.
				string myValue = null;
				try
				{
					myValue = m_appSettings.Settings[myKey].Value;
				}
				catch
				{
				}
				return myValue;
			}
			set
			{
				// A null value is ignored and any stored entry stays as it was; otherwise a new
				// key is added or the existing one is updated.
				if (value != null)
				{
					if (m_appSettings.Settings[myKey] == null)
						m_appSettings.Settings.Add(new KeyValueConfigurationElement(myKey, value));
					else
						m_appSettings.Settings[myKey].Value = value;
				}
			}
		}

		#endregion
		#region === Public Instance Async Methods ===

		public async Task Save()
		{
			if (m_config != null)
			{
				// Modified mode writes only changed settings. RefreshSection makes the next
				// ConfigurationManager read of the section come from disk again.
				m_config.Save(ConfigurationSaveMode.Modified);
				ConfigurationManager.RefreshSection(m_settingSectionName);
			}
		}

		public async Task SaveAs(string myPath)
		{
			if (m_config != null)
			{
				m_config.SaveAs(myPath, ConfigurationSaveMode.Modified);
			}
		}

		public async Task Load()
		{
			if (m_config == null)
			{
				ConfigurationManager.RefreshSection(m_settingSectionName);
				await Load();
			}
		}
		#endregion

		public string FilePath { get { return m_config.FilePath; } }

	}
}
