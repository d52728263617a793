/*
 * Builds a Public Forum timer page: five timer groups are created from stored durations and given
 * speaker names, and each timer is passed with its button to _ConfigureButtonAndTimer. Header
 * controls for coin flip, reset, settings and mute are then wired, along with two switches. The
 * Position switch re-binds the left and right buttons to the other team's timers through
 * _UpdateTimerPositions, and the button text and visuals are then refreshed. When the settings
 * page closes with a true context, each duration is compared with the stored one, only the changed
 * timers are reset, the flags are copied and the settings are saved.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DebateTimer
{
	public partial class Page_PublicForum : CPageBase
	{
		/// <summary>
		/// Two-team exchanges built from a single duration; they expose Team1 and Team2 timers but
		/// no Crossfire timer.
		/// </summary>
		private CDebateTeamExchange m_debateExchangeFinalFocus;
		private CDebateTeamExchange m_debateExchangePrep;

		/// <summary>
		/// Three-timer rounds (Team1, Team2, Crossfire). m_debateConstructive2 is built from the
		/// Rebuttal durations and m_debateRebuttal from the Summary durations.
		/// </summary>
		private CDebatePublicForumIteration m_debateConstructive1;
		private CDebatePublicForumIteration m_debateConstructive2;
		private CDebatePublicForumIteration m_debateRebuttal;

		#region Constructor

		public Page_PublicForum()
		{

			// Must run before _Init, because _Init reads the XAML-named buttons, switches and
			// layout, which are not set until the component is initialized.
			InitializeComponent();
			_Init();
		}

		private void
			_Init()
		{
			// Durations are read from CSettings only here; later edits arrive through
			// _Callback_pageSettings_Event, which resets just the affected timers.
			m_debateConstructive1 = new CDebatePublicForumIteration(
				Constants._DEFAULT_STRING_NAME_SESSION_PF_A,
				CSettings.Settings.PublicForum_DurationConstructionSpeech,
				CSettings.Settings.PublicForum_DurationConstructionCrossfire
			);
			_ConfigureButtonAndTimer(m_debateConstructive1.Team1, button_Constructive1_Left, m_debateConstructive1.Name);
			_ConfigureButtonAndTimer(m_debateConstructive1.Team2, button_Constructive1_Right, m_debateConstructive1.Name);
			_ConfigureButtonAndTimer(m_debateConstructive1.Crossfire, button_Constructive1_Center, m_debateConstructive1.Name);

			m_debateConstructive2 = new CDebatePublicForumIteration(
				Constants._DEFAULT_STRING_NAME_SESSION_PF_B,
				CSettings.Settings.PublicForum_DurationRebuttalSpeech,
				CSettings.Settings.PublicForum_DurationRebuttalCrossfire
			);
			_ConfigureButtonAndTimer(m_debateConstructive2.Team1, button_Constructive2_Left, m_debateConstructive2.Name);
			_ConfigureButtonAndTimer(m_debateConstructive2.Team2, button_Constructive2_Right, m_debateConstructive2.Name);
			_ConfigureButtonAndTimer(m_debateConstructive2.Crossfire, button_Constructive2_Center, m_debateConstructive2.Name);

			m_debateRebuttal = new CDebatePublicForumIteration(
				Constants._DEFAULT_STRING_NAME_SESSION_PF_C,
				CSettings.Settings.PublicForum_DurationSummarySpeech,
				CSettings.Settings.PublicForum_DurationSummaryCrossfire
			);
			_ConfigureButtonAndTimer(m_debateRebuttal.Team1, button_Rebuttal_Left, m_debateRebuttal.Name);
			_ConfigureButtonAndTimer(m_debateRebuttal.Team2, button_Rebuttal_Right, m_debateRebuttal.Name);
			_ConfigureButtonAndTimer(m_debateRebuttal.Crossfire, button_Rebuttal_Center, m_debateRebuttal.Name);

			m_debateExchangeFinalFocus = new CDebateTeamExchange(
				Constants._DEFAULT_STRING_NAME_SESSION_PF_D,
				CSettings.Settings.PublicForum_DurationFinalFocusSpeech
			);
			_ConfigureButtonAndTimer(m_debateExchangeFinalFocus.Team1, button_FinalFocus_Left, m_debateExchangeFinalFocus.Name);
			_ConfigureButtonAndTimer(m_debateExchangeFinalFocus.Team2, button_FinalFocus_Right, m_debateExchangeFinalFocus.Name);

			m_debateExchangePrep = new CDebateTeamExchange(
				Constants._DEFAULT_STRING_NAME_SESSION_PF_E,
				CSettings.Settings.PublicForum_DurationPrepTime
			);
			_ConfigureButtonAndTimer(m_debateExchangePrep.Team1, button_Prep_Left, m_debateExchangePrep.Name);
			_ConfigureButtonAndTimer(m_debateExchangePrep.Team2, button_Prep_Right, m_debateExchangePrep.Name);

			// Each timer gets its own name set, so the Team1, Team2 and Crossfire timers in the
			// same round can show different speakers.
			m_debateConstructive1.Team1.SetNames(Constants._DEFAULT_STRINGS_NAME_SPEAKER_PF_A1);
			m_debateConstructive1.Team2.SetNames(Constants._DEFAULT_STRINGS_NAME_SPEAKER_PF_A2);
			m_debateConstructive1.Crossfire.SetNames(Constants._DEFAULT_STRINGS_NAME_SPEAKER_PF_A3);

			m_debateConstructive2.Team1.SetNames(Constants._DEFAULT_STRINGS_NAME_SPEAKER_PF_B1);
			m_debateConstructive2.Team2.SetNames(Constants._DEFAULT_STRINGS_NAME_SPEAKER_PF_B2);
			m_debateConstructive2.Crossfire.SetNames(Constants._DEFAULT_STRINGS_NAME_SPEAKER_PF_B3);

			m_debateRebuttal.Team1.SetNames(Constants._DEFAULT_STRINGS_NAME_SPEAKER_PF_C1);
			m_debateRebuttal.Team2.SetNames(Constants._DEFAULT_STRINGS_NAME_SPEAKER_PF_C2);
			m_debateRebuttal.Crossfire.SetNames(Constants._DEFAULT_STRINGS_NAME_SPEAKER_PF_C3);

			m_debateExchangeFinalFocus.Team1.SetNames(Constants._DEFAULT_STRINGS_NAME_SPEAKER_PF_D1);
			m_debateExchangeFinalFocus.Team2.SetNames(Constants._DEFAULT_STRINGS_NAME_SPEAKER_PF_D2);

			m_debateExchangePrep.Team1.SetNames(Constants._DEFAULT_STRINGS_NAME_SPEAKER_PF_E1);
			m_debateExchangePrep.Team2.SetNames(Constants._DEFAULT_STRINGS_NAME_SPEAKER_PF_E2);

			button_CoinFlip.Source = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_COIN_FLIP);
			button_CoinFlip.Clicked += _Callback_button_CoinFlip_Clicked;

			layout_TeamConfig.IsVisible = CSettings.Settings.PublicForum_IsTeamConfigShown;

			button_Reset.Source = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_RECYCLE);
			button_Reset.Clicked += _Callback_button_Reset_Clicked;

			button_Settings.Source = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_SETTINGS);
			button_Settings.Clicked += _Callback_button_Settings_Clicked;

			// An Image has no Clicked event, so a tap recognizer calls the mute handler with null
			// sender and args; that handler uses neither.
			image_AudioMute.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() => { _Callback_button_AudioMute_Clicked(null, null); })
			});

			// Shows the icon for the saved mute state before the page is first displayed.
			_UpdateAudioUX();

			// Handlers are attached before the switches are forced to false, so any Toggled event
			// that results goes through them. The call to _UpdateTeamPositionsUX below lays the
			// page out even if no event fires.
			switch_Position.Toggled += _Callback_team_position_toggled;
			switch_Position.IsToggled = false;

			switch_Order.Toggled += _Callback_team_order_toggled;
			switch_Order.IsToggled = false;

			NavigationPage.SetHasNavigationBar(this, false);
			NavigationPage.SetHasBackButton(this, false);
			_UpdateTeamPositionsUX();

			// Keeps the display awake while the page is in use.
			App.AlarmFeedback.KeepScreenOn();

			this.Title = "Public Forum" + (App.IsDemo ? " Demo" : "");
		}

		/// <summary>
		/// Links the button and timer both ways: the button holds the timer and the timer's Context
		/// holds the button. The fill starts at the timer's current PercentComplete, so a partly
		/// used timer still shows its progress after the sides are swapped.
		/// </summary>
		private void
			_ConfigureButton(
				CDebateTimerButton myButton,
				CTimer myTimer
			)
		{
			myButton.Timer = myTimer;
			myButton.Timer.Context = myButton;
			myButton.FillPercent = myTimer.PercentComplete;
		}

		/// <summary>
		/// false puts Team1 on the left and Team2 on the right; true swaps them. For example, with
		/// true, button_Rebuttal_Left drives m_debateRebuttal.Team2. The Rebuttal centre button is
		/// re-bound to the same Crossfire timer in both branches.
		/// </summary>
		private void
			_UpdateTimerPositions(bool isTeam1Neg)
		{
			if (!isTeam1Neg)
			{
				_ConfigureButton(button_Constructive1_Left, m_debateConstructive1.Team1);
				_ConfigureButton(button_Constructive1_Right, m_debateConstructive1.Team2);

				_ConfigureButton(button_Constructive2_Left, m_debateConstructive2.Team1);
				_ConfigureButton(button_Constructive2_Right, m_debateConstructive2.Team2);

				_ConfigureButton(button_Rebuttal_Left, m_debateRebuttal.Team1);
				_ConfigureButton(button_Rebuttal_Right, m_debateRebuttal.Team2);
				_ConfigureButton(button_Rebuttal_Center, m_debateRebuttal.Crossfire);

				_ConfigureButton(button_FinalFocus_Left, m_debateExchangeFinalFocus.Team1);
				_ConfigureButton(button_FinalFocus_Right, m_debateExchangeFinalFocus.Team2);
			}
			else
			{
				_ConfigureButton(button_Constructive1_Left, m_debateConstructive1.Team2);
				_ConfigureButton(button_Constructive1_Right, m_debateConstructive1.Team1);

				_ConfigureButton(button_Constructive2_Left, m_debateConstructive2.Team2);
				_ConfigureButton(button_Constructive2_Right, m_debateConstructive2.Team1);

				_ConfigureButton(button_Rebuttal_Left, m_debateRebuttal.Team2);
				_ConfigureButton(button_Rebuttal_Right, m_debateRebuttal.Team1);
				_ConfigureButton(button_Rebuttal_Center, m_debateRebuttal.Crossfire);

				_ConfigureButton(button_FinalFocus_Left, m_debateExchangeFinalFocus.Team2);
				_ConfigureButton(button_FinalFocus_Right, m_debateExchangeFinalFocus.Team1);
			}
		}

		/// <summary>
		/// Order matters: labels first, then the buttons are re-bound, and only after that are the
		/// timer text and button visuals refreshed for the newly bound timers.
		/// </summary>
		protected override void
			_UpdateTeamPositionsUX()
		{
			_UpdateTeamSettingsText();
			_UpdateTimerPositions(switch_Position.IsToggled);
			_UpdateAllTimerText();
			_UpdateAllTimerButtonsUX();
		}

		/// <summary>
		/// Speaking order only changes the label text; no timer is re-bound.
		/// </summary>
		protected override void
			_UpdateTeamOrderUX()
		{
			_UpdateTeamSettingsText();
		}

		private void
			_UpdateTeamSettingsText()
		{
			// With Order off and Position on, Team1 reads "First to speak / Arguing Negative" and
			// Team2 reads "Second to speak / Arguing Affirmative".
			label_PositionTeam1.Text = $"{(false == switch_Order.IsToggled ? "First to speak" : "Second to speak")}\n\n{(false == switch_Position.IsToggled ? "Arguing Affirmative" : "Arguing Negative")}";
			label_PositionTeam2.Text = $"{(false == switch_Order.IsToggled ? "Second to speak" : "First to speak")}\n\n{(false == switch_Position.IsToggled ? "Arguing Negative" : "Arguing Affirmative")}";
		}

		protected void
			_UpdateTimerNamesToAccomodateSize()
		{
			// Each timer in m_listTimers switches to its nickname when _DoesTimerNameFitButton
			// reports that its name does not fit. This is recomputed on every OnAppearing.
			m_listTimers.ForEach(x => x.IsNicknamePreferred = !_DoesTimerNameFitButton(x));
		}

		protected override void
			_UpdateAudioUX()
		{
			// The icon is sized to 25 by 25 on every call, so a source swap does not change the
			// layout.
			image_AudioMute.Source = CSettings.Settings.PublicForum_IsAudioAlertsMuted ? m_imagesourceAudioMute : m_imagesourceAudio;
			image_AudioMute.BackgroundColor = Color.Transparent;
			image_AudioMute.WidthRequest = 25d;
			image_AudioMute.HeightRequest = 25d;
		}

		protected override void
			_Callback_button_AudioMute_Clicked(
				object sender,
				EventArgs e
			)
		{
			// Flips the in-memory setting only; it is written to storage only by the Save in the
			// settings callback.
			CSettings.Settings.PublicForum_IsAudioAlertsMuted = !CSettings.Settings.PublicForum_IsAudioAlertsMuted;
			_UpdateAudioUX();
		}

		protected override void
			OnAppearing()
		{
			base.OnAppearing();
			// The nickname choice is made before the timer text and button visuals are refreshed.
			_UpdateTimerNamesToAccomodateSize();
			_UpdateAllTimerText();
			_UpdateAllTimerButtonsUX();
		}

		#endregion

		#region Public API

		private async void
			_Callback_button_CoinFlip_Clicked(
				object sender,
				EventArgs e
			)
		{
			// The array length is the configured flip count. Each flip maps NextDouble below 0.5
			// to 0, otherwise to 1.
			eCoinConfig[] randomResults = new eCoinConfig[CSettings.Settings.PublicForum_CoinFlipCount];
			// Seeded from the current millisecond, so there are at most 1000 distinct sequences.
			Random rand = new Random(DateTime.Now.Millisecond);
			string messageDetails = $"(best of {randomResults.Length}):\n\n";

			for (int index = 0; index < randomResults.Length; index++)
			{
				Double randomValue = rand.NextDouble();
				randomResults[index] = (eCoinConfig)(randomValue < 0.5 ? 0 : 1);
				messageDetails += $"\t\t{index + 1}) {randomResults[index].ToString()}\n";
			}
			// The overall result is the mean of the flips compared with 0.5, with ties going to 1.
			// Example: flips 1,0,1 give 2/3 ≈ 0.67, so the result is 1; flips 1,0 give 0.5, so the
			// result is 1. With a count of 0, 0.0/0 is NaN, the comparison is false and the result
			// is 1 with an empty details list.
			eCoinConfig overallResult = (eCoinConfig)(((Double)randomResults.Sum(x => (long)x) / randomResults.Length) < 0.5 ? 0 : 1);
			string messageResult = $"Coin flip result: {overallResult.ToString()}";
			string messageDetailsLine = $"Details: {messageDetails}";
			// The summary becomes the alert title and the per-flip list becomes the body.
			await DisplayAlert(messageResult, messageDetailsLine, "Done");
		}

		protected override void
			_Reset()
		{
			// Every group is reset. The switches then return side and order to their defaults;
			// their Toggled handlers run only if the value actually changes.
			m_debateConstructive1.Reset();
			m_debateConstructive2.Reset();
			m_debateRebuttal.Reset();

			m_debateExchangeFinalFocus.Reset();
			m_debateExchangePrep.Reset();

			switch_Order.IsToggled = false;
			switch_Position.IsToggled = false;
		}

		protected override async void
			_Callback_pageSettings_Event(
				Page sender,
				ePageSettingsEvent myevent,
				object myContext
			)
		{
			// Assumes the sender is always the Public Forum settings page; any other page type
			// throws InvalidCastException here.
			Page_PublicForum_Settings castedSender = (Page_PublicForum_Settings)sender;

			switch (myevent)
			{
				case ePageSettingsEvent.Closing:
					{
						// myContext must be a boxed bool, and true means the changes were
						// accepted. Null would throw when unboxed.
						if (true == (bool)myContext)
						{
							// Only a changed duration resets its timers, so timers whose duration
							// is unchanged keep their elapsed time.
							if (false == castedSender.DurationConstructiveSpeech.Equals(CSettings.Settings.PublicForum_DurationConstructionSpeech))
							{
								m_debateConstructive1.Team1.Reset(castedSender.DurationConstructiveSpeech);
								m_debateConstructive1.Team2.Reset(castedSender.DurationConstructiveSpeech);
								CSettings.Settings.PublicForum_DurationConstructionSpeech = castedSender.DurationConstructiveSpeech;
							}
							if (false == castedSender.DurationConstructiveCrossfire.Equals(CSettings.Settings.PublicForum_DurationConstructionCrossfire))
							{
								m_debateConstructive1.Crossfire.Reset(castedSender.DurationConstructiveCrossfire);
								CSettings.Settings.PublicForum_DurationConstructionCrossfire = castedSender.DurationConstructiveCrossfire;
							}

							// The Rebuttal durations go to m_debateConstructive2, matching how
							// _Init built it.
							if (false == castedSender.DurationRebuttalSpeech.Equals(CSettings.Settings.PublicForum_DurationRebuttalSpeech))
							{
								m_debateConstructive2.Team1.Reset(castedSender.DurationRebuttalSpeech);
								m_debateConstructive2.Team2.Reset(castedSender.DurationRebuttalSpeech);
								CSettings.Settings.PublicForum_DurationRebuttalSpeech = castedSender.DurationRebuttalSpeech;
							}
							if (false == castedSender.DurationRebuttalCrossfire.Equals(CSettings.Settings.PublicForum_DurationRebuttalCrossfire))
							{
								m_debateConstructive2.Crossfire.Reset(castedSender.DurationRebuttalCrossfire);
								CSettings.Settings.PublicForum_DurationRebuttalCrossfire = castedSender.DurationRebuttalCrossfire;
							}


							// The Summary durations go to m_debateRebuttal, again matching _Init.
							if (false == castedSender.DurationSummarySpeech.Equals(CSettings.Settings.PublicForum_DurationSummarySpeech))
							{
								m_debateRebuttal.Team1.Reset(castedSender.DurationSummarySpeech);
								m_debateRebuttal.Team2.Reset(castedSender.DurationSummarySpeech);
								CSettings.Settings.PublicForum_DurationSummarySpeech = castedSender.DurationSummarySpeech;
							}
							if (false == castedSender.DurationSummaryCrossfire.Equals(CSettings.Settings.PublicForum_DurationSummaryCrossfire))
							{
								m_debateRebuttal.Crossfire.Reset(castedSender.DurationSummaryCrossfire);
								CSettings.Settings.PublicForum_DurationSummaryCrossfire = castedSender.DurationSummaryCrossfire;
							}

							if (false == castedSender.DurationFinalFocusSpeech.Equals(CSettings.Settings.PublicForum_DurationFinalFocusSpeech))
							{
								// Final focus and prep are reset at the exchange level with the
								// new duration, not timer by timer.
								m_debateExchangeFinalFocus.Reset(castedSender.DurationFinalFocusSpeech);
								CSettings.Settings.PublicForum_DurationFinalFocusSpeech = castedSender.DurationFinalFocusSpeech;
							}
							if (false == castedSender.DurationPrepTime.Equals(CSettings.Settings.PublicForum_DurationPrepTime))
							{
								m_debateExchangePrep.Reset(castedSender.DurationPrepTime);
								CSettings.Settings.PublicForum_DurationPrepTime = castedSender.DurationPrepTime;
							}

							// These flags are copied whether or not they changed; the team config
							// layout visibility follows at once.
							CSettings.Settings.PublicForum_AreTimersMutuallyExclusive = castedSender.MutuallyExclusiveTimers;
							CSettings.Settings.PublicForum_IsTeamConfigShown = castedSender.ShowTeamConfig;
							layout_TeamConfig.IsVisible = CSettings.Settings.PublicForum_IsTeamConfigShown;

							CSettings.Settings.PublicForum_IsTimerResetByLongClick = castedSender.ResetTimerWithLongClick;
							CSettings.Settings.PublicForum_IsAudioAlertsMuted = castedSender.IsAudioAlertsMuted;
							_UpdateAudioUX();
							CSettings.Settings.PublicForum_CoinFlipCount = castedSender.CoinFlipCount;

							// Persists every setting, including any mute toggles made earlier on
							// this page.
							await CSettings.Settings.Save();
						}
					}
					break;
				default:
					break;
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Each property reads the settings on every access, so changes from the settings page take
		/// effect without rebuilding the page.
		/// </summary>
		public override Boolean IsAudioMuted
		{ get { return CSettings.Settings.PublicForum_IsAudioAlertsMuted; } }
		public override Boolean IsLongClickResetting
		{ get { return CSettings.Settings.PublicForum_IsTimerResetByLongClick; } }
		public override Boolean IsTimersMutuallyExclusive
		{ get { return CSettings.Settings.PublicForum_AreTimersMutuallyExclusive; } }

		#endregion
	}
}
