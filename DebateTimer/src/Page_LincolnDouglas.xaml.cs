/*
 * Runs the timer page for a Lincoln-Douglas debate. On construction it builds four groups of
 * timers from the saved durations in CSettings.Settings, attaches each timer to an on-screen
 * button, and sets up the reset, settings, mute and side-switch controls. The side switch decides
 * which button shows which side's timer. Every change of side rebinds the buttons, then refreshes
 * the labels, timer text and button visuals. The settings button opens a settings page; when that
 * page closes with a save, only the timers whose durations changed are reset, and every option is
 * written back to CSettings.Settings and saved to disk.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DebateTimer
{
    /// <summary>
    /// Timer page for Lincoln-Douglas debate
    /// </summary>
    public partial class Page_LincolnDouglas : CPageBase
    {
        // All debate sections
        private CDebateTeamExchange     m_debateAffConstructive;
        private CDebateTeamExchange     m_debateNegConstructive;
        /// <summary>
        /// Holds three rebuttal timers (AffRebuttal1, NegRebuttal, AffRebuttal2) rather than a pair
        /// of team timers.
        /// </summary>
        private CDebateLincolnDouglasRebuttal m_debateRebuttal;
        /// <summary>
        /// Built with a single duration, and reset as a whole exchange when the prep duration
        /// changes in settings.
        /// </summary>
        private CDebateTeamExchange     m_debatePrepTime;

        /// <summary>
        /// Constructors
        /// </summary>
        public Page_LincolnDouglas()
        {
            // InitializeComponent must run first, because it creates the named XAML controls that
            // _Init configures; calling _Init earlier would dereference null buttons and layouts.
            InitializeComponent();
            _Init();
        }

        /// <summary>
        /// Init the UX
        /// </summary>
        private void _Init()
        {
            // Init AC
            m_debateAffConstructive = new CDebateTeamExchange( Constants._DEFAULT_STRING_NAME_SESSION_LD_A, 
                                                                CSettings.Settings.LincolnDouglasDuration_AC, 
                                                                CSettings.Settings.LincolnDouglasDuration_NegCrossOfAff );
            // Team1 of this exchange is timed with the AC duration and Team2 with the
            // NegCrossOfAff duration, which is the same pairing the settings handler uses when it
            // resets them.
            _ConfigureButtonAndTimer( m_debateAffConstructive.Team1, button_ConstructiveAff_Left, m_debateAffConstructive.Name );
            _ConfigureButtonAndTimer( m_debateAffConstructive.Team2, button_ConstructiveAff_Right, m_debateAffConstructive.Name );

            // Init NC
            m_debateNegConstructive = new CDebateTeamExchange( Constants._DEFAULT_STRING_NAME_SESSION_LD_B,
                                                                CSettings.Settings.LincolnDouglasDurationAffCrossOfNeg,
                                                                CSettings.Settings.LincolnDouglasDuration_NC );
            // The argument order is reversed from the AC exchange: Team1 gets the AffCrossOfNeg
            // duration and Team2 gets the NC duration, and the settings handler resets them in the
            // same way.
            _ConfigureButtonAndTimer( m_debateNegConstructive.Team1, button_ConstructiveNeg_Left, m_debateNegConstructive.Name );
            _ConfigureButtonAndTimer( m_debateNegConstructive.Team2, button_ConstructiveNeg_Right, m_debateNegConstructive.Name );

            // Init rebuttals
            m_debateRebuttal = new CDebateLincolnDouglasRebuttal( Constants._DEFAULT_STRING_NAME_SESSION_LD_C, 
                                                                    CSettings.Settings.LincolnDouglasDuration_1AR,
                                                                    CSettings.Settings.LincolnDouglasDuration_NR,
                                                                    CSettings.Settings.LincolnDouglasDuration_2AR);
            // All three rebuttal timers are configured with the same category name, so they share
            // one category while sitting on three separate buttons.
            _ConfigureButtonAndTimer( m_debateRebuttal.AffRebuttal1, button_Rebuttal_Left, m_debateRebuttal.Name );
            _ConfigureButtonAndTimer( m_debateRebuttal.NegRebuttal, button_Rebuttal_Right, m_debateRebuttal.Name );
            _ConfigureButtonAndTimer( m_debateRebuttal.AffRebuttal2, button_Rebuttal_Center, m_debateRebuttal.Name );

            // Init PrepTime
            m_debatePrepTime = new CDebateTeamExchange( Constants._DEFAULT_STRING_NAME_SESSION_LD_D,
                                                        CSettings.Settings.LincolnDouglasDuration_Prep );
            // Prep timers use the two-argument overload, so they are configured with a null
            // category.
            _ConfigureButtonAndTimer( m_debatePrepTime.Team1, button_PrepTimeTeam1 );
            _ConfigureButtonAndTimer( m_debatePrepTime.Team2, button_PrepTimeTeam2 );

            // Set names
            m_debateAffConstructive.Team1.SetNames( Constants._DEFAULT_STRINGS_NAME_SPEAKER_LD_A1 );
            m_debateAffConstructive.Team2.SetNames( Constants._DEFAULT_STRINGS_NAME_SPEAKER_LD_A2 );
            m_debateNegConstructive.Team1.SetNames( Constants._DEFAULT_STRINGS_NAME_SPEAKER_LD_B1 );
            m_debateNegConstructive.Team2.SetNames( Constants._DEFAULT_STRINGS_NAME_SPEAKER_LD_B2 );

            m_debateRebuttal.AffRebuttal1.SetNames( Constants._DEFAULT_STRINGS_NAME_SPEAKER_LD_C1 );
            m_debateRebuttal.NegRebuttal.SetNames( Constants._DEFAULT_STRINGS_NAME_SPEAKER_LD_C2 );
            m_debateRebuttal.AffRebuttal2.SetNames( Constants._DEFAULT_STRINGS_NAME_SPEAKER_LD_C3 );

            m_debatePrepTime.Team1.SetNames( Constants._DEFAULT_STRINGS_NAME_SPEAKER_LD_D1 );
            m_debatePrepTime.Team2.SetNames( Constants._DEFAULT_STRINGS_NAME_SPEAKER_LD_D2 );

            // Team config is shown
            layout_TeamConfig.IsVisible = CSettings.Settings.LincolnDouglas_IsTeamConfigShown;

            // Config reset button
            button_Reset.Source = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_RECYCLE);
            // The reset and settings buttons show only an image, so each gets a transparent
            // background and a fixed 25 by 25 size.
            button_Reset.BackgroundColor = Color.Transparent;
            button_Reset.HeightRequest = 25;
            button_Reset.WidthRequest = 25;
            button_Reset.Clicked += _Callback_button_Reset_Clicked;

            // Config settings button
            button_Settings.Source = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_SETTINGS);
            button_Settings.BackgroundColor = Color.Transparent;
            button_Settings.HeightRequest = 25;
            button_Settings.WidthRequest = 25;
            button_Settings.Clicked += _Callback_button_settings_Clicked;

            // Config audio mute
            image_AudioMute.GestureRecognizers.Add( new TapGestureRecognizer { Command = new Command( () => 
            {
                // The tap gesture has no sender or event arguments to forward, so it passes null
                // for both; the mute handler ignores them.
                _Callback_button_AudioMute_Clicked(null, null);
            } ) } );
            _UpdateAudioUX();

            // Position toggle callback
            switch_Position.Toggled += _Callback_team_position_toggled;
            // The Toggled handler is attached before the switch is forced to off, so every later
            // change of side is caught. If the switch is already off, setting it to false raises
            // no event, so the explicit _UpdateTeamPositionsUX call below is what binds the
            // buttons to timers the first time.
            switch_Position.IsToggled = false;

            // No nav bar
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);

            // Update team positions
            _UpdateTeamPositionsUX();
            // Asks the alarm feedback service to keep the display awake while this page exists, so
            // a running timer stays visible.
            App.AlarmFeedback.KeepScreenOn();

            // Appends " Demo" to the title only when App.IsDemo is true; for example, the title
            // becomes "Lincoln Douglas Demo".
            Title = "Lincoln Douglas" + ((App.IsDemo) ? " Demo" : "");
        }

        private void _ConfigureButtonAndTimer( CTimer myTimer, CDebateTimerButton myButton)
        {
            // Convenience overload for timers that have no category; it forwards null.
            _ConfigureButtonAndTimer(myTimer, myButton, null);
        }

        private void _ConfigureButtonAndTimer( CTimer myTimer, CDebateTimerButton myButton, string myCategory )
        {
            // Runs the shared base setup, then subscribes to size changes so the timer's displayed
            // name can be re-chosen whenever the button's size changes.
            base._ConfigureButtonAndTimer( myTimer, myButton, myCategory );
            myButton.SizeChanged += MyButton_SizeChanged;
        }

        private void MyButton_SizeChanged(object sender, EventArgs e)
        {
            // This handler is only subscribed on CDebateTimerButton instances in the overload
            // above, so the cast matches every sender it receives.
            CDebateTimerButton myButton = (CDebateTimerButton)sender;
            // Prefers the nickname only when the full timer name does not fit the button's current
            // size.
            myButton.Timer.IsNicknamePreferred = !_DoesTimerNameFitButton(myButton.Timer);
        }

        /// <summary>
        /// Update the timer names to accomodate UX sizes.
        /// </summary>
        private void _UpdateTimerNamesToAccomodateSize()
        {
            // For each button
            foreach (var timer in m_listTimers)
            {
                // Applies the same fit test as the size-change handler, but to every timer in the
                // base list at once, instead of waiting for each button to be resized.
                timer.IsNicknamePreferred = !_DoesTimerNameFitButton(timer);
            }
        }

        /// <summary>
        /// On Appearing override
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Nickname choices are decided before the text refresh below, so the refreshed text
            // uses whichever name now fits.
            _UpdateTimerNamesToAccomodateSize();

            // Update all timer text
            _UpdateAllTimerText();

            // Update all timer buttons
            _UpdateAllTimerButtonsUX();
        }
        /// <summary>
        /// Audio mute button callback
        /// </summary>
        protected override void _Callback_button_AudioMute_Clicked(object sender, EventArgs e)
        {
            // Invert the status
            CSettings.Settings.LincolnDouglas_IsAudioAlertsMuted = (CSettings.Settings.LincolnDouglas_IsAudioAlertsMuted== true) ? false : true;

            // Update the UX
            _UpdateAudioUX();
        }

        /// <summary>
        /// Set the audio mute icon
        /// </summary>
        protected override void _UpdateAudioUX()
        {
            // Picks one of the two icon sources held by the base according to the stored mute
            // flag. This runs at start-up, after each tap and after settings are saved, so the
            // icon always follows the setting.
            image_AudioMute.Source = CSettings.Settings.LincolnDouglas_IsAudioAlertsMuted == true ? m_imagesourceAudioMute : m_imagesourceAudio;
            image_AudioMute.BackgroundColor = Color.Transparent;
            image_AudioMute.WidthRequest = 25;
            image_AudioMute.HeightRequest = 25;
        }

        /// <summary>
        /// Set the button and the timer
        /// </summary>
        /// <param name="myButton"></param>
        /// <param name="myTimer"></param>
        private void _ConfigureButton(CDebateTimerButton myButton, CTimer myTimer)
        {
            // The link goes both ways: the button points at the timer and the timer's Context
            // points back at the button.
            myButton.Timer = myTimer;
            myButton.Timer.Context = myButton;
            // Copies the timer's current progress into the button fill, so after a side swap the
            // button immediately shows the state of the timer it now holds, rather than the one it
            // held before.
            myButton.FillPercent = myTimer.PercentComplete;
        }

        /// <summary>
        /// Update the timer positions
        /// </summary>
        /// <param name="isTeam1Neg"></param>
        private void _UpdateTimerPositions(bool isTeam1Neg)
        {
            // When isTeam1Neg is false, left buttons hold Team1 timers and right buttons hold
            // Team2 timers. When it is true, each left/right pair is swapped; for example, the
            // left rebuttal button gets NegRebuttal and the right one gets AffRebuttal1. Prep-time
            // buttons are not rebound in either case.
            if (isTeam1Neg == false)
            {
                // AC
                _ConfigureButton(button_ConstructiveAff_Left, m_debateAffConstructive.Team1);
                _ConfigureButton(button_ConstructiveAff_Right, m_debateAffConstructive.Team2);

                // NC
                _ConfigureButton(button_ConstructiveNeg_Left, m_debateNegConstructive.Team1);
                _ConfigureButton(button_ConstructiveNeg_Right, m_debateNegConstructive.Team2);

                // Rebuttals
                _ConfigureButton(button_Rebuttal_Left, m_debateRebuttal.AffRebuttal1);
                _ConfigureButton(button_Rebuttal_Right, m_debateRebuttal.NegRebuttal);
                // AffRebuttal2 stays on the center button in both branches.
                _ConfigureButton(button_Rebuttal_Center, m_debateRebuttal.AffRebuttal2);
            }
            else
            {
                // AC
                _ConfigureButton(button_ConstructiveAff_Left, m_debateAffConstructive.Team2);
                _ConfigureButton(button_ConstructiveAff_Right, m_debateAffConstructive.Team1);

                // NC
                _ConfigureButton(button_ConstructiveNeg_Left, m_debateNegConstructive.Team2);
                _ConfigureButton(button_ConstructiveNeg_Right, m_debateNegConstructive.Team1);

                // Rebuttals
                _ConfigureButton(button_Rebuttal_Left, m_debateRebuttal.NegRebuttal);
                _ConfigureButton(button_Rebuttal_Right, m_debateRebuttal.AffRebuttal1);
                // The center rebuttal is the same in both layouts because only the left and right
                // positions depend on which side Team1 argues.
                _ConfigureButton(button_Rebuttal_Center, m_debateRebuttal.AffRebuttal2);
            }
        }

        /// <summary>
        /// Update the team positions
        /// </summary>
        protected override void _UpdateTeamPositionsUX()
        {
            // The order matters: the labels are updated, the buttons are rebound to timers, and
            // only then are timer text and button visuals refreshed. Refreshing before the rebind
            // would draw values from the timers the buttons held before the swap.
            _UpdateTeamSettingsText();

            // Update the timer positions
            _UpdateTimerPositions( switch_Position.IsToggled );

            // Update timer text
            _UpdateAllTimerText();

            // Update all timer buttons
            _UpdateAllTimerButtonsUX();
        }

        /// <summary>
        /// Update the team order
        /// </summary>
        protected override void _UpdateTeamOrderUX()
        {
            // Update the team side text
            _UpdateTeamSettingsText();
        }

        /// <summary>
        /// The two labels are always opposite. With the switch off, Team1 reads "Arguing
        /// Affirmative" and Team2 reads "Arguing Negative"; turning it on swaps them.
        /// </summary>
        private void _UpdateTeamSettingsText()
        {
            // Get team sides as strings
            label_PositionTeam1.Text = $"{((!switch_Position.IsToggled) ? "Arguing Affirmative" : "Arguing Negative" )}";
            label_PositionTeam2.Text = $"{((switch_Position.IsToggled) ? "Arguing Affirmative" : "Arguing Negative")}";
        }

        /// <summary>
        /// Reset the timer page
        /// </summary>
        protected override void _Reset()
        {
            // Reset the debate timers
            m_debateAffConstructive.Reset();
            // Every exchange is reset, including both prep timers, and then the side switch is
            // returned to off, which restores the default side layout.
            m_debateNegConstructive.Reset();
            m_debateRebuttal.Reset();
            m_debatePrepTime.Reset();

            // Update team sides
            switch_Position.IsToggled = false;
        }

        /// <summary>
        /// Settings button callback
        /// </summary>
        private async void _Callback_button_settings_Clicked(object sender, EventArgs e)
        {
            // The settings page is pushed only when this page is on top of the navigation stack. A
            // second tap while a settings page is already showing fails this check, so it cannot
            // stack a second settings page.
            if (App.Navigation.NavigationStack.Count > 0 && App.Navigation.NavigationStack[ App.Navigation.NavigationStack.Count - 1 ].Equals(this))
            {
                // Push the settings page
                var settingsPage = new Page_LincolnDouglas_Settings();
                // The event handler is attached before the push so the settings page's Closing
                // event reaches this page.
                settingsPage.Events += _Callback_pageSettings_Event;
                NavigationPage.SetHasNavigationBar(settingsPage, true);
                NavigationPage.SetHasBackButton(settingsPage, true);
                
                // Update settings
                settingsPage.UpdateSettings( CSettings.Settings );

                // Pushes the settings page with animation onto this page's navigation stack.
                await Navigation.PushAsync(settingsPage, true);
            }
        }

        /// <summary>
        /// Settings have been closed
        /// </summary>
        protected override async void _Callback_pageSettings_Event(Xamarin.Forms.Page sender, ePageSettingsEvent myevent, object myContext)
        {
            // Only Page_LincolnDouglas_Settings pages are subscribed to this handler, so the
            // sender is cast to that type. For Closing events, myContext carries a bool telling
            // whether the user chose to save; when it is false, nothing is changed.
            Page_LincolnDouglas_Settings settingsPage = (Page_LincolnDouglas_Settings)sender;

            // If the settings page is closing
            if (myevent == ePageSettingsEvent.Closing)
            {
                // If user wants to save settings
                if ( (bool)myContext == true )
                {
                    // Durations are different, update timers
                    if (false == settingsPage.Duration_AC.Equals(CSettings.Settings.LincolnDouglasDuration_AC))
                    {
                        // Each duration is compared with the stored value, and only a changed one
                        // resets its timer and updates the setting. For example, if only the 1AR
                        // duration changes, only AffRebuttal1 restarts with the new length, and
                        // every other timer keeps its elapsed progress.
                        m_debateAffConstructive.Team1.Reset(settingsPage.Duration_AC);
                        CSettings.Settings.LincolnDouglasDuration_AC = settingsPage.Duration_AC;
                    }
                    if (false == settingsPage.Duration_NegCrossOfAff.Equals(CSettings.Settings.LincolnDouglasDuration_NegCrossOfAff))
                    {
                        // Team2 of the AC exchange holds the NegCrossOfAff duration, matching how
                        // the exchange was constructed.
                        m_debateAffConstructive.Team2.Reset(settingsPage.Duration_NegCrossOfAff);
                        CSettings.Settings.LincolnDouglasDuration_NegCrossOfAff = settingsPage.Duration_NegCrossOfAff;
                    }

                    if (false == settingsPage.Duration_NC.Equals(CSettings.Settings.LincolnDouglasDuration_NC))
                    {
                        // In the NC exchange the pairing is reversed: Team2 holds the NC duration
                        // and Team1 holds AffCrossOfNeg.
                        m_debateNegConstructive.Team2.Reset(settingsPage.Duration_NC);
                        CSettings.Settings.LincolnDouglasDuration_NC = settingsPage.Duration_NC;
                    }
                    if (false == settingsPage.Duration_AffCrossOfNeg.Equals(CSettings.Settings.LincolnDouglasDurationAffCrossOfNeg))
                    {
                        m_debateNegConstructive.Team1.Reset(settingsPage.Duration_AffCrossOfNeg);
                        CSettings.Settings.LincolnDouglasDurationAffCrossOfNeg = settingsPage.Duration_AffCrossOfNeg;
                    }

                    if (false == settingsPage.Duration_1AR.Equals(CSettings.Settings.LincolnDouglasDuration_1AR))
                    {
                        m_debateRebuttal.AffRebuttal1.Reset(settingsPage.Duration_1AR);
                        CSettings.Settings.LincolnDouglasDuration_1AR = settingsPage.Duration_1AR;
                    }
                    if (false == settingsPage.Duration_NR.Equals(CSettings.Settings.LincolnDouglasDuration_NR))
                    {
                        m_debateRebuttal.NegRebuttal.Reset(settingsPage.Duration_NR);
                        CSettings.Settings.LincolnDouglasDuration_NR = settingsPage.Duration_NR;
                    }
                    if (false == settingsPage.Duration_2AR.Equals(CSettings.Settings.LincolnDouglasDuration_2AR))
                    {
                        m_debateRebuttal.AffRebuttal2.Reset(settingsPage.Duration_2AR);
                        CSettings.Settings.LincolnDouglasDuration_2AR = settingsPage.Duration_2AR;
                    }

                    if (false == settingsPage.Duration_PrepTime.Equals(CSettings.Settings.LincolnDouglasDuration_Prep))
                    {
                        // The prep duration is applied to the whole prep exchange, not to a single
                        // team timer.
                        m_debatePrepTime.Reset(settingsPage.Duration_PrepTime);
                        CSettings.Settings.LincolnDouglasDuration_Prep = settingsPage.Duration_PrepTime;
                    }

                    // Save settings relating to timer behaviour and team config
                    CSettings.Settings.LincolnDouglas_AreTimersMutuallyExclusive = settingsPage.MutuallyExclusiveTimers;
                    // The new visibility is applied to the team-config layout straight away, so
                    // the page changes without being rebuilt.
                    CSettings.Settings.LincolnDouglas_IsTeamConfigShown = settingsPage.ShowTeamConfig;
                    layout_TeamConfig.IsVisible = CSettings.Settings.LincolnDouglas_IsTeamConfigShown;

                    // Save settings related to timer reset
                    CSettings.Settings.LincolnDouglas_IsTimerResetByLongClick = settingsPage.ResetTimerWithLongClick;

                    // Save settings related to audio
                    CSettings.Settings.LincolnDouglas_IsAudioAlertsMuted = settingsPage.IsAudioAlertsMuted;
                    // The mute icon is refreshed from the newly saved flag before the settings are
                    // written to disk.
                    _UpdateAudioUX();

                    // Save settings to disk
                    await CSettings.Settings.Save();
                }
                
            }
        }

        /// <summary>
        /// Reads the Lincoln-Douglas mute flag from settings on every access, so the value is never
        /// cached and a change takes effect at once.
        /// </summary>
        public override bool IsAudioMuted
        {
            get
            {
                return CSettings.Settings.LincolnDouglas_IsAudioAlertsMuted;
            }
        }

        /// <summary>
        /// Reports whether a long click resets a timer, read live from the Lincoln-Douglas
        /// settings.
        /// </summary>
        public override bool IsLongClickResetting
        {
            get
            {
                return CSettings.Settings.LincolnDouglas_IsTimerResetByLongClick;
            }
        }

        /// <summary>
        /// Reports whether starting one timer should stop the others, read live from the
        /// Lincoln-Douglas settings.
        /// </summary>
        public override bool IsTimersMutuallyExclusive
        {
            get
            {
                return CSettings.Settings.LincolnDouglas_AreTimersMutuallyExclusive;
            }
        }
    }
}
