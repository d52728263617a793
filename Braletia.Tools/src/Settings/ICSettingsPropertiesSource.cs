/*
 * Contract for a string-keyed settings store that CSettingsBase writes through, reloads and saves.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Braletia.Tools.Settings
{
	public interface ICSettingsPropertiesSource
	{
		string this[string myKey] { get; set; }
		int Count { get; }

		void Remove(string myKey);

		IEnumerable<string> Keys { get; }

		Task Load();
		Task Save();
		Task SaveAs(string myPath);

		string FilePath { get; }
	}
}
