/*
 * Edits the Public Forum timer settings by reading and writing named controls from the page's
 * XAML: duration pickers, switches and one text entry. A caller subscribes to Events and loads
 * values through UpdateSettings. When the page disappears, it raises a Closing event whose context
 * is a bool saying whether the edited values should be kept. The toolbar item leaves the page with
 * that flag false, while the back button sets it true. The Defaults button asks for confirmation,
 * then loads CSettings.GetDefaultValues into the controls.
 */
using System;

namespace DebateTimer
{
	[Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class Page_PublicForum_Settings
	{
		#region Delegates
		/// <summary>
		/// For Closing, myContext holds the boxed m_isSavedAtClose value.
		/// </summary>
		public delegate	void Callback_PageSettings(Xamarin.Forms.Page sender, ePageSettingsEvent myevent, Object myContext);
		#endregion

		#region Events
		public		event		Callback_PageSettings		Events;
		#endregion

		#region Members
		/// <summary>
		/// Only the toolbar handler clears this flag, and the back button sets it again, so leaving
		/// the page any other way reports true.
		/// </summary>
		bool	m_isSavedAtClose	=	true;
		#endregion

		#region Constructor, Destructor, & Initialization
		public Page_PublicForum_Settings()
		{
			InitializeComponent();
			// Runs after InitializeComponent because it needs button_Defaults, which
			// InitializeComponent creates.
			_Init();
		}

		void _Init()
		{
			button_Defaults.Clicked					+=	_Callback_Defaults_Clicked;

			Xamarin.Forms.ToolbarItem toolBarItem = new Xamarin.Forms.ToolbarItem();

			// The toolbar item works as a cancel button: its click discards edits rather than
			// opening settings.
			toolBarItem.Text							=	"X"; 
			toolBarItem.IconImageSource					=	"Graphics/settings.png";
			toolBarItem.Order							=	Xamarin.Forms.ToolbarItemOrder.Primary;
			toolBarItem.Priority						=	1;

			this.ToolbarItems.Add(toolBarItem);

			toolBarItem.Clicked						+=	_Callback_cancelButton_Clicked;

			this.Title = "Public Forum Settings";
		}
		#endregion

		#region Callbacks
		private async void _Callback_cancelButton_Clicked(object sender, EventArgs e)
		{
			// Cleared before PopAsync so that OnDisappearing, raised by the pop, reports false.
			m_isSavedAtClose = false;
			await this.Navigation.PopAsync();
		}

		private async void _Callback_Defaults_Clicked(object sender, EventArgs e)
		{
			// DisplayAlert returns true only when the user picks the "Reset" button.
			bool confirm = await DisplayAlert("Reset to default values",
											  "Are you sure you want to reset all Public Forum settings?",
											  "Reset",
											  "Do not reset");
			
			if (confirm == true)
			{
				// Only the controls change here; the caller receives the values through the
				// Closing event.
				CSettings empty			=	CSettings.GetDefaultValues();
				UpdateSettings(empty);
			}
		}
        #endregion

        #region Settings Update
        /// <summary>
        /// Each assignment goes through a property setter that writes straight into its control, so
        /// the page holds no separate copy of the values. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public void UpdateSettings(CSettings mySettings)
		{
			//
			//	Values
			//
			DurationConstructiveSpeech			=	mySettings.PublicForum_DurationConstructionSpeech;
			DurationConstructiveCrossfire		=	mySettings.PublicForum_DurationConstructionCrossfire;
			DurationRebuttalSpeech				=	mySettings.PublicForum_DurationRebuttalSpeech;
			DurationRebuttalCrossfire			=	mySettings.PublicForum_DurationRebuttalCrossfire;
			DurationSummarySpeech				=	mySettings.PublicForum_DurationSummarySpeech;
			DurationSummaryCrossfire			=	mySettings.PublicForum_DurationSummaryCrossfire;
			DurationFinalFocusSpeech			=	mySettings.PublicForum_DurationFinalFocusSpeech;
			DurationPrepTime					=	mySettings.PublicForum_DurationPrepTime;

			MutuallyExclusiveTimers				=	mySettings.PublicForum_AreTimersMutuallyExclusive;
			ShowTeamConfig						=	mySettings.PublicForum_IsTeamConfigShown;
			ResetTimerWithLongClick				=	mySettings.PublicForum_IsTimerResetByLongClick;
			IsAudioAlertsMuted					=	mySettings.PublicForum_IsAudioAlertsMuted;
			CoinFlipCount						=	mySettings.PublicForum_CoinFlipCount;
		}
		#endregion

		#region UI Convenience Functions
		/// <summary>
		/// Builds the control name from the suffix, e.g. "ConstSpeech" becomes
		/// "durationpicker_ConstSpeech". A missing control gives a zero TimeSpan; a control of
		/// another type makes the cast throw.
		/// </summary>
		TimeSpan _GetDuraton(string myName)
		{
			TimeSpan retval = new TimeSpan();

			CDurationPicker ctrl							=	(CDurationPicker)this.FindByName(string.Format("durationpicker_{0}", myName));
			if (ctrl != null)
			{
				retval											=	ctrl.Duration;
			}

			return retval;
		}

		/// <summary>
		/// A missing control is silently ignored.
		/// </summary>
		void _SetDuration(string myName, TimeSpan myDuration)
		{
			CDurationPicker ctrl							=	(CDurationPicker)this.FindByName(string.Format("durationpicker_{0}",	myName));
			if (ctrl != null)
			{
				ctrl.Duration								=	myDuration;
			}
		}

		/// <summary>
		/// Takes the full control name, unlike the duration helpers. A missing control or one that
		/// is not a Switch reads as false.
		/// </summary>
		bool _GetBool(string myName)
		{
			bool retval									=	false;
			object ctrlBase								=	this.FindByName(myName);
			if ((ctrlBase != null) &&
				(ctrlBase is Xamarin.Forms.Switch))
			{
				Xamarin.Forms.Switch switchCtrl			=	(Xamarin.Forms.Switch) ctrlBase;
				retval									=	switchCtrl.IsToggled;
			}

			return retval;
		}

		void _SetBool(string myName, bool myValue)
		{
			object ctrlBase								=	this.FindByName(myName);
			if ((ctrlBase != null) &&
				(ctrlBase is Xamarin.Forms.Switch))
			{
				Xamarin.Forms.Switch switchCtrl			=	(Xamarin.Forms.Switch)ctrlBase;
				switchCtrl.IsToggled						=	myValue;
			}
		}

		/// <summary>
		/// TryParse sets retval to 0 on failure, so "" or "abc" yields 0, and "3" yields 3.
		/// </summary>
		int _GetInt(string myName)
		{
			int retval									=	0;
			object ctrlBase						=	this.FindByName(myName);
			if ((ctrlBase != null) &&
				(ctrlBase is Xamarin.Forms.Entry))
			{
				Xamarin.Forms.Entry entryEdit			=	(Xamarin.Forms.Entry)ctrlBase;
				int.TryParse(entryEdit.Text, out retval);
			}
			
			return retval;
		}

		/// <summary>
		/// A missing control or one that is not an Entry is ignored; otherwise the number is shown
		/// as text.
		/// </summary>
		void _SetInt(string myName, int myValue)
		{
			object ctrlBase						=	this.FindByName(myName);
			if ((ctrlBase != null) &&
				(ctrlBase is Xamarin.Forms.Entry))
			{
				Xamarin.Forms.Entry entryEdit			=	(Xamarin.Forms.Entry)ctrlBase;
				entryEdit.Text							=	myValue.ToString();
			}
		}
		#endregion

		#region Overrides
		/// <summary>
		/// The event fires before the base call, with m_isSavedAtClose boxed as the context.
		/// </summary>
		protected override void OnDisappearing()
		{
			_FireEvent(ePageSettingsEvent.Closing, m_isSavedAtClose);
			base.OnDisappearing();
		}

		protected override bool OnBackButtonPressed()
		{
			// Leaving with the back button counts as keeping the edits.
			m_isSavedAtClose	=	true;
			return base.OnBackButtonPressed();
		}
		#endregion

		#region Event Handling
		void _FireEvent(ePageSettingsEvent myEvent, Object myContext)
		{
			// With no subscribers, the event is dropped.
			if (Events != null)
			{
				Events(this, myEvent, myContext);
			}
		}

		#endregion

		#region Properties
		//
		// Values
		//
		public System.TimeSpan DurationConstructiveSpeech
		{
			// Duration properties pass only a suffix; _GetDuraton and _SetDuration add the
			// "durationpicker_" prefix.
			get { return _GetDuraton("ConstSpeech"); }
			set { _SetDuration("ConstSpeech", value); }
		}

		public System.TimeSpan DurationConstructiveCrossfire
		{
			get { return _GetDuraton("ConstCrossfire"); }
			set { _SetDuration("ConstCrossfire", value); }
		}

		public System.TimeSpan DurationRebuttalSpeech
		{
			get { return _GetDuraton("RebuttalSpeech"); }
			set { _SetDuration("RebuttalSpeech", value); }
		}

		public System.TimeSpan DurationRebuttalCrossfire
		{
			get { return _GetDuraton("RebuttalCrossfire"); }
			set { _SetDuration("RebuttalCrossfire", value); }
		}

		public System.TimeSpan DurationSummarySpeech
		{
			get { return _GetDuraton("SummarySpeech"); }
			set { _SetDuration("SummarySpeech", value); }
		}

		public System.TimeSpan DurationSummaryCrossfire
		{
			get { return _GetDuraton("SummaryCrossfire"); }
			set { _SetDuration("SummaryCrossfire", value); }
		}


		public System.TimeSpan DurationFinalFocusSpeech
		{
			get { return _GetDuraton("FinalFocusSpeech"); }
			set { _SetDuration("FinalFocusSpeech", value); }
		}

		public System.TimeSpan DurationPrepTime
		{
			get { return _GetDuraton("PrepTime"); }
			set { _SetDuration("PrepTime", value); }
		}

		//
		// Switches
		//

		public bool MutuallyExclusiveTimers
		{
			// Switch properties pass the full control name and read the control live on each get.
			get { return	_GetBool("switch_IsTimerMutuallyExclusive"); }
			set { _SetBool("switch_IsTimerMutuallyExclusive", value); }
		}

		public bool ShowTeamConfig
		{
			get { return	_GetBool("switch_IsTeamConfigShown"); }
			set { _SetBool("switch_IsTeamConfigShown", value); }
		}

		public bool ResetTimerWithLongClick
		{
			get { return	_GetBool("switch_IsTimerResetByLongClick"); }
			set { _SetBool("switch_IsTimerResetByLongClick", value); }
		}

		public bool IsAudioAlertsMuted
		{
			get { return	_GetBool("switch_IsAudioAlertsMuted"); }
			set { _SetBool("switch_IsAudioAlertsMuted", value); }
		}

		//
		// Entries
		//

		public int CoinFlipCount
		{
			// Returns 0 whenever the entry text is not a valid integer.
			get { return _GetInt("entry_CoinFlipCount"); }
			set { _SetInt("entry_CoinFlipCount", value); }
		}
        #endregion
    }
}
