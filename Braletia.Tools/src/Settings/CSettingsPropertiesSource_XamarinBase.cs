using System;
using System.Collections.Generic;
using System.Threading.Tasks;

#if XAMARIN
using Xamarin.Forms;
#endif

namespace Braletia.Tools.Settings
{
	/// <summary>
	/// This object calls the settings of a Xamarin application call Application.Current.Property[..].
	/// </summary>
	public class CSettingsPropertiesSource_XamarinBase : ICSettingsPropertiesSource
	{
		/// <summary>
		/// Currently there is a bug in Xamarin so user must create new CSettingPropertySource_XamarinForms and overriding this property
		/// should return Application.Current.Properties.
		/// </summary>
		protected virtual IDictionary<string, object> AppProperties { get => throw new System.NotImplementedException("Need to create a new Xamarin source inheriting this base class. Override AppProperites with this: return(Application.Current.Properties);"); }

		#region === Public Instance properties ===
		public int Count => AppProperties.Count;

		public IEnumerable<string> Keys => AppProperties.Keys;

		public string FilePath
		{
			get => throw new System.NotImplementedException();
		}
		#endregion

		#region === Public Instance Methods ===
		public void Remove(string myKey)
		{
			try
			{
				AppProperties.Remove(myKey);
			}
			catch
			{
			}
		}

		public string this[string myKey]
		{
			get
			{
				string myValue = null;
				try
				{
					myValue = AppProperties[myKey].ToString();
				}
				catch
				{
				}
				return myValue;
			}
			set
			{
				AppProperties[myKey] = value;
			}
		}
		#endregion
		#region === Public Instance Async Methods ===

		public virtual async Task Save()
		{
			throw new System.NotImplementedException("Calling a Xamarin Forms class outside of Xamarin Forms environment. Duh! Create new class inheriting from this as a base and override properties & methogs");

		}

		public virtual async Task SaveAs(string myPath)
		{
			throw new System.NotImplementedException("Calling a Xamarin Forms class outside of Xamarin Forms environment. Duh! Create new class inheriting from this as a base and override properties & methogs");
		}

		public async Task Load()
		{
		}
		#endregion
	}
}
