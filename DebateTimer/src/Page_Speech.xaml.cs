/*
 * Runs a debate speech timer and a preparation timer that both belong to one CSpeechProcess, whose
 * durations come from the speech type chosen in the picker. Construction wires the buttons and
 * handlers, and builds a static table of hand-gesture images keyed by alarm time. Timer alarms
 * then pick an image from that table, and it is drawn on the UI thread. When the settings page
 * closes with a true context, the changed durations are saved, the settings are copied back and
 * the display is refreshed.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DebateTimer
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Page_Speech : CPageBase
	{

		#region Constructor

		public Page_Speech ()
		{
			// Must run before _Init, because _Init uses the named XAML elements, which do not
			// exist until the XAML is loaded.
			this.InitializeComponent();

			_Init();

		}

		private void _Init()
		{

			// Created first because the button setup below and _UpdateTimerButtonSetUX read its
			// timers.
			m_speechProcess = new CSpeechProcess();

			_ConfigureButtonAndTimer(m_speechProcess.SpeechTime, button_Speech, CSpeechProcess.GetSpeechNameFromType(this.SelectedSpeechType));
			_ConfigureButtonAndTimer(m_speechProcess.PrepTime, button_Prep, CSpeechProcess.GetSpeechNameFromType(this.SelectedSpeechType));

			// The table is static and built only once, so the choice of quarter image is read only
			// at that first build. A later change to Speech_UseHandSignalAlternatives has no
			// effect while the static table lives.
			if (s_dictHandGestureImages == null)
			{
				string imageHandGesturesQuarter = CSettings.Settings.Speech_UseHandSignalAlternatives ? Constants._DEFAULT_GRAPHICS_NAME_HAND_GESTURE_QUARTER_ALTERNATIVE : Constants._DEFAULT_GRAPHICS_NAME_HAND_GESTURE_QUARTER;
				// Keys are matched exactly against alarm times. Negative keys cover overtime, so
				// an alarm at minus 30 seconds shows the half gesture again.
				s_dictHandGestureImages = new Dictionary<TimeSpan, ImageSource>
				{
					{ new TimeSpan(0,  5,  0), Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_HAND_GESTURE_5) },
					{ new TimeSpan(0,  2,  0), Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_HAND_GESTURE_2) },
					{ new TimeSpan(0,  1,  0), Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_HAND_GESTURE_1) },
					{ new TimeSpan(0,  0, 30), Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_HAND_GESTURE_HALF) },
					{ new TimeSpan(0,  0, 15), Utilities.LoadImageFromResoure(imageHandGesturesQuarter) },
					{ new TimeSpan(0,  0,  0), Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_HAND_GESTURE_DONE) },
					{ new TimeSpan(0,  0,-15), Utilities.LoadImageFromResoure(imageHandGesturesQuarter) },
					{ new TimeSpan(0,  0,-30), Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_HAND_GESTURE_HALF) },
					{ new TimeSpan(0, -1,  0), Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_HAND_GESTURE_1) },
					{ new TimeSpan(0, -2,  0), Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_HAND_GESTURE_2) }
				};
			}

			picker_SpeechPicker.SelectedIndexChanged += _Callback_picker_SpeechType_SelectedIndexChanged;

			button_Reset.Source = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_RECYCLE);
			button_Reset.Clicked += _Callback_button_Reset_Clicked;

			button_Settings.Source = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_SETTINGS);
			button_Settings.Clicked += _Callback_button_Settings_Clicked;

			// A tap on the mute image goes through the same handler as a click, with null
			// arguments, which that handler does not read.
			image_AudioMute.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => _Callback_button_AudioMute_Clicked(null, null)) });
			_UpdateAudioUX();

			// The navigation bar is hidden here, and the settings page turns its own bar back on
			// when it is pushed.
			NavigationPage.SetHasNavigationBar(this, false);
			NavigationPage.SetHasBackButton(this, false);

			_UpdateTeamPositionsUX();
			_UpdateTimerButtonSetUX(m_speechProcess);
			App.AlarmFeedback.KeepScreenOn();

			Title = $"Speech ({CSpeechProcess.GetSpeechNameFromType(this.SelectedSpeechType)})";
		}

		#endregion // Constructor

		#region Overrides

		protected override void _UpdateAudioUX()
		{
			image_AudioMute.Source = CSettings.Settings.Speech_IsAudioAlertsMuted ? m_imagesourceAudioMute : m_imagesourceAudio;
			image_AudioMute.BackgroundColor = Color.Transparent;
			image_AudioMute.WidthRequest = 25;
			image_AudioMute.HeightRequest = 25;
		}


		protected override void OnAppearing()
		{
			// The picker gets the row width left after the label and a 25-unit margin, capped at
			// 250. For example, a 400-wide row with a 100-wide label gives 275, which is capped to
			// 250.
			picker_SpeechPicker.WidthRequest = Math.Min(250, layout_SpeechPicker.Width - label_SpeechPicker.Width - 25);

			// Clears any gesture left from before the page was hidden.
			_SetHandGesture(null);
			_UpdateTimerButtonSetUX(m_speechProcess);
			_UpdateAllTimerText();
			_UpdateAllTimerButtonsUX();

			base.OnAppearing();
		}


		/// <summary>
		/// An alarm time with no entry in the table, such as 3 minutes, passes null and so clears
		/// the gesture. The alarm itself is never cancelled.
		/// </summary>
		protected override void _Timer_Alarm_Signal(CTimerAlarm myAlarm, out bool myCancelAlarm)
		{
			ImageSource imageHandGesture = null;
			if (s_dictHandGestureImages.ContainsKey(myAlarm.AlarmTime))
			{
				imageHandGesture = s_dictHandGestureImages[myAlarm.AlarmTime];
			}
			_SetHandGesture(imageHandGesture);
			myCancelAlarm = false;
		}


		private void _SetHandGesture(ImageSource myImageSource)
		{
			// The image is passed as the state argument and applied on the UI thread, where view
			// properties must be set.
			CGlobalAppResources.RunOnUIThread((object myImage) =>
			{
				ImageSource imageHandGesture = (ImageSource)myImage;

				// The lock object is static, so it is shared by every instance of this page.
				lock (s_lockHandGestureImageSource)
				{
					if (imageHandGesture != null)
						image_HandGestures.Source = imageHandGesture;
					else
						image_HandGestures.Source = "";
				}

				// Visibility is read from the settings on every update, so a change made in
				// settings shows on the next gesture update.
				image_HandGestures.IsVisible = CSettings.Settings.Speech_IsHandSignalVisible;
			}, myImageSource);
		}


		/// <summary>
		/// The process is reset with the new type's durations before the choice is saved, and the
		/// buttons are refreshed only after the save has been awaited.
		/// </summary>
		private async void _Callback_picker_SpeechType_SelectedIndexChanged(object sender, EventArgs e)
		{
			CSpeechDurations newDurations = this.SelectedSpeechDurations;

			m_speechProcess.Reset(newDurations);
			Title = $"Speech ({CSpeechProcess.GetSpeechNameFromType(this.SelectedSpeechType)})";

			CSettings.Settings.Speech_LastSelectedSpeech = this.SelectedSpeechType;
			await CSettings.Settings.Save();

			_UpdateTimerButtonSetUX(m_speechProcess);
		}


		/// <summary>
		/// When prep time is not allowed, the prep timer is disabled and its fill is cleared. Both
		/// buttons get the same width: the wider of the two, but at least 150. For example, widths
		/// of 120 and 180 give 180 to both.
		/// </summary>
		protected void _UpdateTimerButtonSetUX(CSpeechProcess mySpeechProcess)
		{
			if (!mySpeechProcess.IsPrepTimeAllowed)
			{
				button_Prep.Timer.IsEnabled = false;
				button_Prep.FillPercent = 0;
			}
			else
			{
				button_Prep.Timer.IsEnabled = true;
			}

			mySpeechProcess.SetCategory(CSpeechProcess.GetSpeechNameFromType(this.SelectedSpeechType));
			_UpdateTimerText(mySpeechProcess.PrepTime);
			_UpdateTimerText(mySpeechProcess.SpeechTime);
			double widthRequest = Math.Max(Math.Max(button_Speech.Width, button_Prep.Width), 150);
			button_Speech.WidthRequest = widthRequest;
			button_Prep.WidthRequest = widthRequest;

			image_HandGestures.IsVisible = CSettings.Settings.Speech_IsHandSignalVisible;

			// Calculate the height of the layout_SpeechArea:
			layout_SpeechArea.HeightRequest = layout_SpeechPicker.Height + layout_SpeechPicker.Padding.Top + layout_SpeechPicker.Padding.Bottom
				+ layout_SpeechDurations.Height + layout_SpeechDurations.Padding.Bottom + layout_SpeechDurations.Padding.Top
				+ image_HandGestures.HeightRequest + 25;
		}


		protected override void _Callback_button_AudioMute_Clicked(object sender, EventArgs e)
		{
			CSettings.Settings.Speech_IsAudioAlertsMuted = !CSettings.Settings.Speech_IsAudioAlertsMuted;
			_UpdateAudioUX();
		}


		/// <summary>
		/// Reset without arguments keeps the current durations, unlike the picker handler, which
		/// passes new ones.
		/// </summary>
		protected override void _Reset()
		{
			m_speechProcess.Reset();
			_SetHandGesture(null);
			_UpdateTimerButtonSetUX(m_speechProcess);
		}


		protected override void _Callback_Timer_Event(CTimer sender, CTimerEventArgs e)
		{
			base._Callback_Timer_Event(sender, e);

			switch (e.Event)
			{
				// Reset and Created share the same handling. Only an event from the speech timer
				// clears the gesture, so resetting the prep timer leaves it in place.
				case eCTimerEvent.Reset:    // Cascade
				case eCTimerEvent.Created:
					if (m_speechProcess.SpeechTime.Equals(sender)) _SetHandGesture(null);
					_UpdateTimerButtonSetUX(m_speechProcess);
					break;
			}
		}

		/// <summary>
		/// Only a Closing event whose context is true applies changes; all other events are
		/// ignored.
		/// </summary>
		protected async override void _Callback_pageSettings_Event(Page sender, ePageSettingsEvent myevent, object myContext)
		{
			Page_Speech_Settings mySettingsPage = (Page_Speech_Settings)sender;


			if (myevent == ePageSettingsEvent.Closing && ((bool)myContext) == true)
			{
				// Every changed type is saved, but the running process is reset only for the type
				// shown now.
				foreach (eSpeechType myChangedType in mySettingsPage.SpeechDurationsChanges.Keys)
				{
					await CSpeechDurations.SaveDurationsAs(myChangedType, mySettingsPage.SpeechDurationsChanges[myChangedType]);
					if (myChangedType == this.SelectedSpeechType)
					{
						m_speechProcess.Reset(mySettingsPage.SpeechDurationsChanges[myChangedType]);
					}
				}

				CSettings.Settings.Speech_AreTimersMutuallyExclusive = mySettingsPage.MutuallyExclusiveTimers;
				CSettings.Settings.Speech_IsTimerResetByLongClick = mySettingsPage.ResetTimerWithLongClick;
				CSettings.Settings.Speech_IsAudioAlertsMuted = mySettingsPage.IsAudioAlertsMuted;
				_UpdateAudioUX();


				CSettings.Settings.Speech_IsHandSignalVisible = mySettingsPage.IsHandSignalVisible;
				_SetHandGesture(null);
			
				_UpdateTimerButtonSetUX(m_speechProcess);
				_UpdateAllTimerText();
				_UpdateAllTimerButtonsUX();

				// One save stores all the settings copied above.
				await CSettings.Settings.Save();
			}

		}

		#endregion // Overrides

		#region Handlers

		private async void _Callback_button_Settings_Clicked(object sender, EventArgs e)
		{
			// The page is pushed only when this page is on top of the stack, so a second tap while
			// settings are open does not push another copy.
			if (App.Navigation.NavigationStack.Count > 0 && App.Navigation.NavigationStack[(App.Navigation.NavigationStack.Count - 1)].Equals(this))
			{
				Page_Speech_Settings page = new Page_Speech_Settings();
				// Subscribing here lets the closing event of the settings page reach
				// _Callback_pageSettings_Event.
				page.Events += _Callback_pageSettings_Event;
				NavigationPage.SetHasNavigationBar(page, true);
				NavigationPage.SetHasBackButton(page, true);

				// Update settings:
				page.SelectedSpeechType = this.SelectedSpeechType;
				page.UpdateSettings(CSettings.Settings);

				// Navigate:
				await this.Navigation.PushAsync(page, true);
			}
		}

		#endregion // Event Handlers
		
		#region Properties

		/// <summary>
		/// These overrides hand the base class the speech-specific settings for mute, long-click
		/// reset and mutually exclusive timers.
		/// </summary>
		public override bool IsAudioMuted {
			get {
				return CSettings.Settings.Speech_IsAudioAlertsMuted;
			}
		}

		public override bool IsLongClickResetting {
			get {
				return CSettings.Settings.Speech_IsTimerResetByLongClick;
			}
		}

		public override bool IsTimersMutuallyExclusive {
			get {
				return CSettings.Settings.Speech_AreTimersMutuallyExclusive;
			}
		}

		/// <summary>
		/// This forwards to the picker, so reading the type and setting it both act directly on the
		/// picker's selection.
		/// </summary>
		public eSpeechType SelectedSpeechType
		{
			get
			{
				return this.picker_SpeechPicker.SelectedSpeechType;
			}
			set
			{
				this.picker_SpeechPicker.SelectedSpeechType = value;
			}
		}

		public CSpeechDurations SelectedSpeechDurations
		{
			get
			{
				return this.picker_SpeechPicker.SelectedSpeechDurations;
			}
		}
		#endregion // Properties

		#region Fields

		private CSpeechProcess m_speechProcess;

		/// <summary>
		/// Null until the first instance is built, and shared by all instances after that.
		/// </summary>
		private static Dictionary<TimeSpan, ImageSource> s_dictHandGestureImages = null;
		private static object s_lockHandGestureImageSource = new object();

		#endregion // Fields
	}
}
