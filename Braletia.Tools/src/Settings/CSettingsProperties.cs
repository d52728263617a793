/*
 * Keeps the settings collection keyed by property name, wrapping a Dictionary of
 * CSettingsProperty. Every Add overload except the KeyValuePair one replaces an existing entry
 * instead of throwing. The indexer returns null for an absent or blank key rather than throwing.
 * CSettingsBase uses one instance for current values and another for defaults, and Clone gives a
 * separate deep copy.
 */
using System.Collections.Generic;
using System.Linq;

namespace Braletia.Tools.Settings
{
	public class CSettingsProperties : IDictionary<string, CSettingsProperty>
	{
		#region === Public Instance Data Members ===
		/// <summary>
		/// Becomes true only through the indexer's setter; Add, Remove and Clear leave it
		/// unchanged.
		/// </summary>
		public bool IsDirty { get; set; }
		#endregion

		#region === Constructors ===
		public CSettingsProperties()
		{
			IsDirty = false;
		}

		public CSettingsProperties(IEnumerable<CSettingsProperty> myProperties)
		{
			Add(myProperties);
		}


		/// <summary>
		/// Deep copy: each property is cloned and a null entry stays null. The copy starts with
		/// IsDirty false, so edits to either collection's properties don't reach the other.
		/// </summary>
		public CSettingsProperties Clone()
		{
			CSettingsProperties clone = new CSettingsProperties();

			foreach (string szKey in this.Keys)
			{
				CSettingsProperty prop = this[szKey] == null ? null : this[szKey].Clone();
				clone.Add(szKey, prop);
			}
			return clone;
		}
		#endregion

		#region === Properties and Methods ===

		#region === Public Instance Methods ===
		/// <summary>
		/// Add property data to dictionary, but allow duplicate keys by removing original one from dictionary (no alert or return value). 
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		public void Add(string key, CSettingsProperty value)
		{
			// Removing first lets a repeated key replace the old entry; adding "Port" twice keeps
			// only the second property.
			if(m_dictProperties.ContainsKey(key))
				m_dictProperties.Remove(key);

			m_dictProperties.Add(key, value);
		}

		/// <summary>
		/// Add property data to dictionary, but allow duplicate keys by removing original one from dictionary (no alert or return value).
		/// </summary>
		/// <param name="value"></param>
		public void Add(CSettingsProperty value)
		{
			// A null property is skipped, since its Name is needed for the key.
			if (value != null)
			{
				string szKey = value.Name;
				Add(szKey, value);
			}
		}

		/// <summary>
		/// Add property data to dictionary, but allow duplicate keys by removing original one from dictionary (no alert or return value).
		/// </summary>
		/// <param name="myProperties"></param>
		public void Add(IEnumerable<CSettingsProperty> myProperties)
		{
			// Null or empty input adds nothing; a later item replaces an earlier one with the same
			// Name.
			if((myProperties != null) && (0 < myProperties.Count()))
			{
				foreach(CSettingsProperty elem in myProperties)
				{
					Add(elem);
				}
			}
		}


		/// <summary>
		/// Unlike the other overloads, a key already present makes Dictionary.Add throw
		/// ArgumentException.
		/// </summary>
		public virtual void Add(KeyValuePair<string, CSettingsProperty> value)
		{
			m_dictProperties.Add(value.Key, value.Value);
		}

		public virtual void Clear()
		{
			m_dictProperties.Clear();
		}


		public virtual bool Contains(KeyValuePair<string, CSettingsProperty> value)
		{
			return m_dictProperties.Contains<KeyValuePair<string, CSettingsProperty>>(value);
		}

		public virtual bool Remove(KeyValuePair<string, CSettingsProperty> value)
		{
			throw new System.Exception("This Method is not valid for this implementation.");
		}
		#endregion

		#region === Public Instance Properties ===
		public virtual int Count { get { return m_dictProperties.Count; } }

		public virtual ICollection<string> Keys { get { return m_dictProperties.Keys; } }

		public virtual ICollection<CSettingsProperty> Values { get { return m_dictProperties.Values; } }

		/// <summary>
		/// Reading an absent, null or whitespace key returns null instead of throwing, which
		/// CSettingsBase.Load checks for.
		/// </summary>
		public virtual CSettingsProperty this[string myKey]
		{
			get
			{
				CSettingsProperty myPropertyValue = null;
				if (this.ContainsKey(myKey))
				{
					myPropertyValue = m_dictProperties[myKey];
				}
				return myPropertyValue;
			}
			set
			{
				// Setting adds or overwrites the entry and marks the collection dirty.
				m_dictProperties[myKey] = value;
				IsDirty = true;
			}
		}
		#endregion


		#region === Public Instance System.Collections.Generic.Dictionary<string, CSettingsProperty> Methods ===
		public virtual bool ContainsKey(string myKey)
		{
			bool fIsValid = false;

			// Blank keys are reported as absent, so a null key never reaches
			// Dictionary.ContainsKey, which would throw.
			if(!string.IsNullOrWhiteSpace(myKey))
				fIsValid = m_dictProperties.ContainsKey(myKey);

			return fIsValid;
		}


		public virtual bool Remove(string key)
		{
			return m_dictProperties.Remove(key);
		}

		public virtual bool TryGetValue(string key, out CSettingsProperty value)
		{
			return m_dictProperties.TryGetValue(key, out value);
		}
		#endregion

		#region === Public Instance  Hashtable Methods - ICollection<KeyValuePair<string, CSettingsProperty>> Implementation by Proxy ===
		public virtual bool IsReadOnly { get { return false; } }

		public virtual void CopyTo(KeyValuePair<string, CSettingsProperty>[] value, int iValue)
		{
			throw new System.Exception("This Method is not valid for this implementation.");
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_dictProperties.GetEnumerator();
		}

		System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, CSettingsProperty>> System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, CSettingsProperty>>.GetEnumerator()
		{
			return m_dictProperties.GetEnumerator();
		}

		#endregion
		#endregion


		#region === Private Instance Data Members ===

		/// <summary>
		/// The wrapped store. Keys and Values are live views of it, so they reflect later adds and
		/// removes.
		/// </summary>
		private Dictionary<string, CSettingsProperty> m_dictProperties = new Dictionary<string, CSettingsProperty>();
		#endregion
	}
}
