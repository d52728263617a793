/*
 * Settings source that stores nothing: it has no keys, reads give null, and writes and removes are
 * ignored. Load and save finish at once, so CSettingsBase keeps its values in memory only, and
 * reading FilePath throws.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Braletia.Tools.Settings
{
	public class CSettingsPropertiesSource_Null : ICSettingsPropertiesSource
	{
		#region === Public Instance properties ===
		public int Count => 0;

		public IEnumerable<string> Keys => new string[0];

		public string FilePath
		{
			get => throw new System.NotImplementedException();
		}
		#endregion

		#region === Public Instance Methods ===
		public void Remove(string myKey)
		{
		}

		public string this[string myKey]
		{
			get { return null; }
			set { }
		}
		#endregion
		#region === Public Instance Async Methods ===
		public async Task Save()
		{
		}

		public async Task SaveAs(string myPath)
		{
		}

		public async Task Load()
		{
		}
		#endregion
	}
}
