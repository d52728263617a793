/*
 * Shows a modal minutes-and-seconds picker built from two scrolling lists, reports through OnDone
 * whether the user confirmed or canceled, and exposes the chosen time through Duration. _Init
 * builds both item lists with blank padding rows at each end, applies the starting duration
 * through the Duration setter, and only then hooks up the list and button events. Selecting a row
 * flows through _Callback_ItemSelected into _UpdateSelectedItem, which keeps the last valid row
 * per list and rebuilds Duration; the Duration setter scrolls to and selects the matching rows and
 * updates the label. The flags m_isSettingDuration and m_isKeyClickAudioEnabled are shared by
 * these paths to gate write-back and the tick sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DebateTimer
{
	public partial class Page_DurationPicker : CPageBase
	{
		public delegate void Callback_DurationPicker_OnDone(Page_DurationPicker sender, bool IsCanceled);
		/// <summary>
		/// Raised before the page pops itself; IsCanceled is false from OK and true from Cancel,
		/// and Duration can still be read at that moment.
		/// </summary>
		public event Callback_DurationPicker_OnDone OnDone = null;

		List<CDurationPicker_Item> m_listItemsMin = null;
		List<CDurationPicker_Item> m_listItemsSec = null;
		/// <summary>
		/// Last valid row chosen in each list, restored when the user lands on a padding row; the
		/// Duration setter also writes them.
		/// </summary>
		CDurationPicker_Item m_itemLastSelectedMin = null;
		CDurationPicker_Item m_itemLastSelectedSec = null;
		/// <summary>
		/// Set while the Duration setter scrolls the lists; while true, _UpdateSelectedItem records
		/// a selection without writing Duration back.
		/// </summary>
		bool m_isSettingDuration = false;
		/// <summary>
		/// Still false during the first Duration assignment in _Init, so that initial scroll is not
		/// animated.
		/// </summary>
		bool m_isInitalized = false;
		/// <summary>
		/// Gates the tick sound in _Callback_listview_ItemDisappearing; turned off during
		/// programmatic scrolling and before dismissal, turned back on by each ItemSelected event.
		/// </summary>
		bool m_isKeyClickAudioEnabled = true;

		TimeSpan m_timespanMaxDuration;

		enum eDurationUnit
		{
			Unknown = 0,
			Seconds,
			Minutes,
			Hours,
			Days,
			Weeks,
			Months
		}

		/// <summary>
		/// One row of a picker list. Padding rows have an empty name, IsValid false and
		/// InvalidItemIndex equal to their value; real rows get IsValid true and InvalidItemIndex
		/// 0.
		/// </summary>
		protected class CDurationPicker_Item
		{
			public string Name { get; private set; }
			public int Value { get; private set; }
			public bool IsValid { get; private set; }
			public int InvalidItemIndex { get; private set; }

			public CDurationPicker_Item(string myName, int myValue, bool myIsValid, int myInvalidItemIndex)
			{
				Name = myName;
				Value = myValue;
				IsValid = myIsValid;
				InvalidItemIndex = myInvalidItemIndex;
			}

			public CDurationPicker_Item(string myName, int myValue)
			{
				Name = myName;
				Value = myValue;
				IsValid = true;
				InvalidItemIndex = 0;
			}

			public override string ToString()
			{
				return Name;
			}
		}

		/// <summary>
		/// Maps each ListView to its unit so one ItemSelected handler serves both lists; a sender
		/// that was not added here would throw on lookup.
		/// </summary>
		Dictionary<ListView, eDurationUnit> m_dictListViewMapping = new Dictionary<ListView, eDurationUnit>();

// ********************************************************************************
		#region Initialization

		public Page_DurationPicker (TimeSpan myDuration)
		{
			InitializeComponent ();
			_Init (myDuration);
		}


		private void _Init(TimeSpan myDuration)
		{
			// Initialize Properties
			m_timespanMaxDuration = App.EnsureTimerDurationWithinLimits(new TimeSpan(1, 0, 0));

			// Initialize UI Elements
			m_dictListViewMapping.Add(listview_Min, eDurationUnit.Minutes);
			m_dictListViewMapping.Add(listview_Sec, eDurationUnit.Seconds);

			listview_Min.SelectionMode = ListViewSelectionMode.Single;
			listview_Sec.SelectionMode = ListViewSelectionMode.Single;

			// Each list asks for the maximum's total minutes or seconds plus one rows, clamped to
			// 1..60 in _GenerateItemsList; a one-hour maximum asks for 61 and 3601, both cut to
			// 60, giving values 0 to 59.
			m_listItemsMin = _GenerateItemsList( ( int ) m_timespanMaxDuration.TotalMinutes + 1, "min" );
			m_listItemsSec = _GenerateItemsList( ( int ) m_timespanMaxDuration.TotalSeconds + 1, "sec" );

			listview_Min.ItemsSource = m_listItemsMin;
			listview_Sec.ItemsSource = m_listItemsSec;

			// Applied before the handlers below are attached, so setting the initial selections
			// runs none of this page's callbacks.
			Duration = myDuration;

			listview_Min.ItemSelected += _Callback_ItemSelected;
			listview_Sec.ItemSelected += _Callback_ItemSelected;

			listview_Min.ItemDisappearing += _Callback_listview_ItemDisappearing;
			listview_Sec.ItemDisappearing += _Callback_listview_ItemDisappearing;

			button_Ok.Clicked += Button_Ok_Clicked;
			button_Cancel.Clicked += Button_Cancel_Clicked;
			m_isInitalized = true;
		}


		/// <summary>
		/// Builds myLimit + 10 rows: five blank padding rows valued -5 to -1, real rows 0 to
		/// myLimit-1 labelled with the suffix, then five blank rows valued myLimit to myLimit+4.
		/// With 60 and "min" this yields -5..-1, "0 min".."59 min", then 60..64.
		/// </summary>
		private List<CDurationPicker_Item> _GenerateItemsList(int myLimit, string mySuffix)
		{
			List<CDurationPicker_Item> listItems = new List<CDurationPicker_Item>();
			// Ensure myLimit is between 1 and 60

			if (1 > myLimit)
			{
				myLimit = 1;
			}
			else if (60 < myLimit)
			{
				myLimit = 60;
			}


			// Below 0 Padding
			for (int nIndex = - 5; nIndex < 0; ++nIndex)
			{
				CDurationPicker_Item itemStarter = new CDurationPicker_Item("", nIndex, false, nIndex);
				listItems.Add(itemStarter);
			}

			// Valid Options
			for (int nIndex = 0; nIndex < myLimit; ++nIndex)
			{
				CDurationPicker_Item item = new CDurationPicker_Item(nIndex + " " + mySuffix, nIndex );
				listItems.Add(item);
			}


			// Above Limit Padding
			for (int nIndex = myLimit; nIndex < myLimit + 5; ++nIndex)
			{
				CDurationPicker_Item itemEnd = new CDurationPicker_Item("", nIndex, false, nIndex);
				listItems.Add(itemEnd);
			}

			// Return list
			return listItems;
		}

		/// <summary>
		/// Returns the first row in the unit's list whose Value equals myUnit, or null for other
		/// units or an unmatched value; padding rows carry values too, so -3 or the limit itself
		/// match a padding row.
		/// </summary>
		private CDurationPicker_Item _GetItem(eDurationUnit myUnitType, int myUnit)
		{
			CDurationPicker_Item item = null;

			List<CDurationPicker_Item> listItems = null;

			switch (myUnitType)
			{
				case eDurationUnit.Minutes:
					listItems = m_listItemsMin;
					break;
				case eDurationUnit.Seconds:
					listItems = m_listItemsSec;
					break;
			}

			if (null != listItems)
			{
				item = listItems.AsEnumerable<CDurationPicker_Item>().Where<CDurationPicker_Item>((x) => x.Value == myUnit).FirstOrDefault<CDurationPicker_Item>();
			}
			return item;
		}



		#endregion



// ********************************************************************************
		#region System Overrides

		protected override void OnAppearing()
		{
			base.OnAppearing();
		}

		#endregion
		// System Overrides


// ********************************************************************************
		#region Button Callbacks

		private async void Button_Ok_Clicked(object sender, EventArgs e)
		{
			if (null != OnDone)
			{
				OnDone(this, false);
			}

			// Silences ticks from rows disappearing while the page is popped.
			m_isKeyClickAudioEnabled = false;
			await Navigation.PopModalAsync(true);
		}

		private async void Button_Cancel_Clicked(object sender, EventArgs e)
		{
			if (null != OnDone)
			{
				OnDone(this, true);
			}

			m_isKeyClickAudioEnabled = false;
			await Navigation.PopModalAsync(true);
		}

		#endregion

// ********************************************************************************
		#region Value Callback

		private void _Callback_listview_ItemDisappearing(object sender, ItemVisibilityEventArgs e)
		{
			// Make Ticking Sound
			if (true == m_isKeyClickAudioEnabled)
			{
				// The tick plays only when the running application is an App, which supplies the
				// Sound object.
				if (Application.Current is App app)
				{
					app.Sound.KeyClick();
				}
			}
		}


		private void _Callback_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			ListView listview = (ListView)sender;
			eDurationUnit type = m_dictListViewMapping[listview];
			CDurationPicker_Item item = (CDurationPicker_Item)e.SelectedItem;

			// Update Values
			m_isKeyClickAudioEnabled = true;
			_UpdateSelectedItem(type, item);
		}


		/// <summary>
		/// A valid row becomes the list's last valid selection and, unless the Duration setter is
		/// running, Duration is rebuilt from both lists; a padding row instead makes the list snap
		/// back to its last valid row, raising ItemSelected again with that row. A null selection
		/// does nothing.
		/// </summary>
		private void _UpdateSelectedItem(eDurationUnit myUnitType, CDurationPicker_Item mySelectedItem)
		{
			if (null != mySelectedItem)
			{
				if (true == mySelectedItem.IsValid)
				{
					try
					{
						switch (myUnitType)
						{
							case eDurationUnit.Seconds:
								m_itemLastSelectedSec = mySelectedItem;
								break;
							case eDurationUnit.Minutes:
								m_itemLastSelectedMin = mySelectedItem;
								break;
							default:
								break;
						}

						if (false == m_isSettingDuration)
						{
							// If either list has no selection the cast gives null, reading Value
							// throws, and the catch leaves Duration unchanged.
							this.Duration = new TimeSpan(
						   0,
						   ((CDurationPicker_Item)listview_Min.SelectedItem).Value,
						   ((CDurationPicker_Item)listview_Sec.SelectedItem).Value);
						}

					}
					catch (Exception e)
					{

					}
				}
				else
				{
					// Determine which list we should be resetting to and set it
					switch (myUnitType)
					{
						case eDurationUnit.Seconds:
							listview_Sec.SelectedItem = m_itemLastSelectedSec;
							break;
						case eDurationUnit.Minutes:
							listview_Min.SelectedItem = m_itemLastSelectedMin;
							break;
						default:
							break;
					}
				}
			}
		}

		/// <summary>
		/// Value of the selected minutes row, or 0 when nothing is selected and the access throws.
		/// </summary>
		public int Minutes
		{
			get
			{
				int nValue = 0;
				try
				{
					nValue = ((CDurationPicker_Item)listview_Min.SelectedItem).Value;
				}
				catch (Exception e)
				{

				}
				return nValue;
			}
		}


		/// <summary>
		/// Same as Minutes for the seconds list.
		/// </summary>
		public int Seconds
		{
			get
			{
				int nValue = 0;
				try
				{
					nValue = ((CDurationPicker_Item)listview_Sec.SelectedItem).Value;
				}
				catch (Exception e)
				{

				}
				return nValue;
			}
		}


		public TimeSpan Duration
		{
			get
			{
				// Hours are always zero; only the two selections count.
				return new TimeSpan(
						   0,
						   Minutes,
						   Seconds);
			}
			set
			{
				// Flags are saved and restored rather than forced, so a nested call leaves the
				// outer call's state intact.
				bool wasKeyAudioEnabled = this.m_isKeyClickAudioEnabled;
				bool wasInitalized = this.m_isInitalized;
				bool wasSettingDuration = this.m_isSettingDuration;

				// Disable audio feedback when scrolling
				this.m_isKeyClickAudioEnabled = false;
				// Disable updating the duration while we're setting it
				this.m_isSettingDuration = true;

				// Make sure we clamp the value to the limits
				value = App.EnsureTimerDurationWithinLimits(value);

				// Get Minute Element
				CDurationPicker_Item item_Minutes = _GetItem(eDurationUnit.Minutes, value.Minutes);
				// Only the minute and second components of the clamped value are used, so 1:05:30
				// would select 5 and 30. Scrolling is animated only after _Init has finished.
				listview_Min.ScrollTo(item_Minutes, ScrollToPosition.Center, wasInitalized);

				// Track the last selected item
				m_itemLastSelectedMin = item_Minutes;

				// Get Seconds Element
				CDurationPicker_Item item_Seconds = _GetItem(eDurationUnit.Seconds, value.Seconds);
				listview_Sec.ScrollTo(item_Seconds, ScrollToPosition.Center, wasInitalized);

				// Track the last selected item
				m_itemLastSelectedSec = item_Seconds;

				// Restore Key Audio
				this.m_isKeyClickAudioEnabled = wasKeyAudioEnabled;
				// UnLock updating the duration
				this.m_isSettingDuration = wasSettingDuration;

				// The flags are restored before selecting, so once handlers are attached a changed
				// selection re-enters this setter through _UpdateSelectedItem with the new minutes
				// but the old seconds; these inequality checks end that chain once both lists hold
				// the wanted rows.
				if( listview_Min.SelectedItem != item_Minutes)
				{
					listview_Min.SelectedItem = item_Minutes;
				}

				if (listview_Sec.SelectedItem != item_Seconds)
				{
					listview_Sec.SelectedItem = item_Seconds;
				}

				// Shows the clamped value's components, for example "2 min 5 sec".
				this.label_SelectedDuration.Text = string.Format("{0} min {1} sec", value.Minutes, value.Seconds);
			}
		}


		#endregion

	}
}
