using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Braletia.Tools.Settings
{
	/// <summary>
	/// Keeps typed settings in memory, seeded from defaults and synced with a source; every
	/// instance built by the first two constructors is added to a static list.
	/// </summary>
	public class CSettingsBase
	{
		public bool IsDirty { get; private set; }

		public bool IsReadOnly { get; set; }

		private Braletia.Tools.Settings.CSettingsProperties m_properties = new Braletia.Tools.Settings.CSettingsProperties();
		private const string _DEFAULT_STRING_CONFIGURATION_SECTION_NAME_APP_SETTINGS = "appSettings";
		private CSettingsProperties m_defaultProperties;
		private ICSettingsPropertiesSource m_settingsSource;
		private string m_settingsName;


		


		/// <summary>
		/// Loads the settings from the source, then adds every default property that is still missing and saves.
		/// 
		/// New settings can be added at startup with a line like: 
		/// 
		/// Settings.Add("RealMatchForWaveFormToFindFirstMark", typeof(Single), 2000f);
		/// 
		/// </summary>
		/// <param name="mySource"></param>
		/// <param name="myDefaultProperties"></param>
		protected CSettingsBase(ICSettingsPropertiesSource mySource, CSettingsProperties myDefaultProperties)
		{
			// The source may be null; Load and Save then skip the source and only work in memory.
			m_settingsSource = mySource;

			if (myDefaultProperties != null)
				m_defaultProperties = myDefaultProperties;
			else
				m_defaultProperties = new CSettingsProperties();


			// Registration happens before _Init, so an instance is listed even if loading fails.
			s_listSettings.Add(this);

			// Load original values, properties, or default ones
			_Init();
		}

		protected CSettingsBase(ICSettingsPropertiesSource mySource, string mySettingsName, CSettingsProperties myDefaultProperties)
		{
			m_settingsSource = mySource;
			m_settingsName = mySettingsName;

			if (myDefaultProperties != null)
				m_defaultProperties = myDefaultProperties;
			else
				m_defaultProperties = new CSettingsProperties();

			s_listSettings.Add(this);

			// Load original values, properties, or default ones
			_Init();
		}


		/// <summary>
		/// Copy constructor path: it does not register the instance or call _Init, so nothing is
		/// loaded or saved here.
		/// </summary>
		protected CSettingsBase(ICSettingsPropertiesSource mySource, string mySettingsName, CSettingsProperties myProperties, CSettingsProperties myDefaultProperties, bool myIsDirty)
		{
			m_settingsSource = mySource;
			m_settingsName = mySettingsName;

			// Cloned so edits to this instance never reach the caller's properties.
			m_properties = myProperties.Clone(); // want development instance to be unique

			// Shared by reference, not cloned, so the original defaults stay comparable.
			m_defaultProperties = myDefaultProperties; // but this one can be references to static data - for tracking original defaults

			this.IsDirty = myIsDirty;
		}

		private async Task _Init()
		{
			// Load original values, properties, or default ones. Awaited, so the defaults below are
			// added only once the loaded values are in; with a source that loads asynchronously the
			// constructor returns before that.
			try
			{
				await Load();
			}
			catch (System.Exception)
			{
				// A stored value that can't be read as its default's type ends the load there; the
				// defaults below fill in what wasn't loaded.
			}

			// Cleared after Load so the loaded values don't count as changes; missing defaults
			// added below are not marked dirty either.
			IsDirty = false;

			// Ensure there are ones for each set of default properties in the XML file
			foreach (CSettingsProperty elem in m_defaultProperties.Values)
			{
				if (elem == null)
					continue;

				// false defers writing until the single Save below, instead of one write per
				// missing default. A copy is stored, so changing a setting leaves the defaults as
				// they were.
				GetValueOrCreateDefault(elem.Clone(), false);

			}

			// Not awaited, so the constructor returns before the write completes and any failure
			// there is swallowed.
			Save();
		}

		/// <summary>
		/// Adds new settings property to the property dictionary (no commit until call save in class constructor).
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="typeProperty"></param>
		/// <param name="valueDefault"></param>
		public void Add(string Name, Type typeProperty, Object valueDefault)
		{
			// An existing key keeps its current value; the given default is ignored.
			if (!(m_properties.ContainsKey(Name)))
			{
				m_properties.Add(new CSettingsProperty(Name, typeProperty, valueDefault));
				IsDirty = true;
			}
		}

		/// <summary>
		/// Stores the given property object itself, not a copy, when the key is missing, then
		/// returns the converted current value.
		/// </summary>
		protected object GetValueOrCreateDefault(CSettingsProperty myProperty, bool fSaveToSettingsFile = true)
		{
			object objectPropertySetting = null;
			// Null property or blank name returns null and changes nothing.
			if (myProperty != null && !String.IsNullOrWhiteSpace(myProperty.Name))
			{
				if (!m_properties.ContainsKey(myProperty.Name))
				{
					m_properties[myProperty.Name] = myProperty;
					if(fSaveToSettingsFile)
						Save();
				}

				objectPropertySetting = this[myProperty.Name];
			}
			return objectPropertySetting;
		}

		/// <summary>
		/// The default's runtime type becomes the property type, e.g. 2000f makes a Single setting.
		/// </summary>
		protected object GetValueOrCreateDefault(string myKey, object myDefaultValue, bool fSaveToSettingsFile = true)
		{
			object objectPropertySetting = null;


			// A blank key or null default returns null, even when the key already exists.
			if (!String.IsNullOrWhiteSpace(myKey) && (myDefaultValue != null))
			{
				if (!m_properties.ContainsKey(myKey))
				{
					CSettingsProperty newProp = new CSettingsProperty(myKey, myDefaultValue.GetType(), myDefaultValue);
					GetValueOrCreateDefault(newProp, fSaveToSettingsFile);
				}
				objectPropertySetting = this[myKey];
			}
			return objectPropertySetting;
		}

		public dynamic this[String key]
		{
			get
			{
				CSettingsProperty myPropNameValuePair = m_properties[key];
				// Converts to the declared type on each read, and the dynamic result converts on
				// return to the caller's type; a missing key makes the lookup return null, so
				// reading it throws.
				return Convert.ChangeType(myPropNameValuePair.Value, myPropNameValuePair.PropertyType);
			}
			set
			{
				// The value is stored as given, with no conversion to PropertyType.
				m_properties[key].Value = value;
				IsDirty = true;
			}
		}


		/// <summary>
		/// Returns false when read-only or when any step throws; the exception itself is swallowed.
		/// </summary>
		public async Task<bool> Save()
		{
			bool fResult = false;
			if (!IsReadOnly)
			{
				try
				{
					// Every property is written back, not just changed ones.
					foreach (CSettingsProperty elem in m_properties.Values)
						_PutSetting(elem);

					if (m_settingsSource != null)
					{
						await m_settingsSource.Save();

						// Reloads so the source reflects what was actually persisted.
						await m_settingsSource.Load(); //To refresh the settings in memory so will represent what is sourced in reality with duplicates allowed & uncommitted typos, bogus value that didn't get parsed and saved - if any.
					}
					fResult = true;
					IsDirty = false;
				}
				catch (System.Exception)
				{
				}
			}
			return fResult;
		}

		/// <summary>
		/// Ignores IsReadOnly and leaves IsDirty unchanged; false when there is no source.
		/// </summary>
		public async Task<bool> SaveAs(string myPath)
		{
			bool fResult = false;
			try
			{
				foreach (CSettingsProperty elem in m_properties.Values)
					_PutSetting(elem);

				if (m_settingsSource != null)
				{
					await m_settingsSource.SaveAs(myPath);
					fResult = true;
				}
			}
			catch (Exception)
			{
			}
			return fResult;
		}

		/// <summary>
		/// Always returns true; only keys with a matching default are loaded, each typed by that
		/// default.
		/// </summary>
		public async Task<bool> Load()
		{
			if (m_settingsSource != null)
			{
				await m_settingsSource.Load();

				foreach (string szKey in m_settingsSource.Keys)
				{
					object objectValue = m_settingsSource[szKey];
					if (objectValue != null)
					{
						CSettingsProperty defaultProp = m_defaultProperties[szKey];
						if (defaultProp != null)
						{
							// The stored text is parsed to the default's type, replacing any
							// property already held under that key.
							m_properties.Add(new CSettingsProperty(szKey, defaultProp.PropertyType, objectValue.ToString()));
						}
					}
				}
			}

			return true;
		}

		protected string SettingsName
		{
			get { return m_settingsName; }
		}

		protected ICSettingsPropertiesSource SettingsSource
		{
			get { return m_settingsSource; }
		}

		protected Braletia.Tools.Settings.CSettingsProperties SettingsProperties
		{
			get { return m_properties; }
			set { m_properties = value; }
		}

		protected Braletia.Tools.Settings.CSettingsProperties DefaultProperties
		{
			get { return m_defaultProperties; }
		}

		public string Version
		{
			get { return Assembly.GetEntryAssembly().GetName().Version.ToString(); }
		}

		private void _PutSetting(CSettingsProperty property)
		{
			// Without a source the settings live in memory only.
			if (m_settingsSource == null)
				return;

			// Removed first so the new value replaces the old entry instead of being added to it.
			m_settingsSource.Remove(property.Name);
			m_settingsSource[property.Name] = property.SerializeValue();
		}

		private object _GetSetting(string mySettingName)
		{
			object SettingValue = new object();
			SettingValue = m_settingsSource[mySettingName];
			return SettingValue;
		}

		public ICSettingsPropertiesSource Provider
		{
			get { return m_settingsSource; }
		}

		private static List<CSettingsBase> s_listSettings = new List<CSettingsBase>();
	}
}
