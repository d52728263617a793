/*
 * Holds one named setting and converts its raw value to the declared type on construction. IP
 * addresses are parsed, TimeSpans come from text or milliseconds, enums from their names, and
 * other types go through Convert.ChangeType. SerializeValue turns the value back into the text a
 * source stores, and Clone rebuilds the property through the same conversion.
 */
using System;
using System.Net;

namespace Braletia.Tools.Settings
{
	public class CSettingsProperty
	{
		public CSettingsProperty()
		{
		}

		public CSettingsProperty(string szName, Type typeProperty, object objectValue)
		{
			this.Name = szName;
			this.PropertyType = typeProperty;
			switch (typeProperty.FullName)
			{
				case "System.Net.IPAddress":
					IPAddress address;
					// An unparsable address leaves Value null rather than throwing.
					if (IPAddress.TryParse(objectValue.ToString(), out address))
					{
						this.m_Value = address;
					}
					break;

				case "System.TimeSpan":
					// A source value of any type not listed, such as bool, leaves Value null.
					switch (objectValue.GetType().FullName)
					{
						case "System.String":
							System.TimeSpan timespanValue;
							// A whole number is read as milliseconds, e.g. "1500" gives 1.5 seconds,
							// and other text as a TimeSpan such as "00:04:00".
							if (!Int32.TryParse((string)objectValue, out _) && System.TimeSpan.TryParse((string)objectValue, out timespanValue))
								this.m_Value = timespanValue;
							else
								this.m_Value = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(objectValue));
							break;

						case "System.Int16":
						case "System.Int32":
						case "System.Int64":
							this.m_Value = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(objectValue));
							break;

						case "System.TimeSpan":
							this.m_Value = (TimeSpan)objectValue;
							break;

						// Convert.ToInt32 rounds to the nearest whole millisecond, halves to even:
						// 2.5 gives 2 ms and 3.5 gives 4 ms.
						case "System.Double":
						case "System.Single":
							this.m_Value = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(objectValue));
							break;
					}
					break;
				default:
					if (typeProperty.IsEnum)
					{
						try
						{
							// Matching is case-sensitive, so "red" won't match Red; a failed parse
							// leaves Value null.
							this.m_Value = Enum.Parse(typeProperty, objectValue.ToString(), false);
						}
						catch (System.Exception)
						{
						}
					}
					else
						this.m_Value = Convert.ChangeType(objectValue, this.PropertyType);

					break;
			}
		}

		public CSettingsProperty Clone()
		{
			// A null Value (an unparsable address, an unknown enum name) is copied as it is, since
			// the constructor can't convert null.
			CSettingsProperty clone = (Value != null) ? new CSettingsProperty(Name, PropertyType, Value) : new CSettingsProperty() { Name = Name, PropertyType = PropertyType };

			return clone;
		}

		public string SerializeValue()
		{
			string szValueAsString = "";
			if (this.PropertyType.Equals(typeof(TimeSpan)))
			{
				// TimeSpan text such as "00:00:01.5000000" is not a whole number, so the
				// constructor parses it back as a TimeSpan rather than as milliseconds.
				szValueAsString = ((TimeSpan)this.m_Value).ToString();
			}
			else
			{
				szValueAsString = this.m_Value.ToString();
			}

			return szValueAsString;
		}


		public Type PropertyType
		{
			get;
			private set;
		}

		public String Name
		{
			get;
			private set;
		}
		private object m_Value;
		/// <summary>
		/// The setter stores the value unconverted; CSettingsBase's indexer converts it to
		/// PropertyType when it is read.
		/// </summary>
		public object Value
		{
			get { return this.m_Value; }
			set { this.m_Value = value; }
		}
	}
}
