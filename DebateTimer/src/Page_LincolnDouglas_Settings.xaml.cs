/*
 * Edits Lincoln-Douglas timer settings without holding the values itself: each property reads or
 * writes a XAML control found by name, with duration pickers named "durationpicker_" plus a key
 * and switches by their full name. A caller loads the controls through UpdateSettings from a
 * CSettings, then listens on Events. When the page disappears it raises Closing with a bool
 * context telling whether to keep the edits. The toolbar cancel button clears that flag before
 * popping the page, and the back button sets it, so the handler reads the properties only when
 * told to save.
 */
using System;
using System.Xml.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace DebateTimer
{
   [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class Page_LincolnDouglas_Settings : ContentPage
   {
      /// <summary>
      /// Raised only through _FireEvent; on Closing the context is the boxed m_isSavedAtClose flag.
      /// </summary>
      public event Callback_PageSettings Events;

      /// <summary>
      /// Starts true so a close by any route other than the cancel button reports the edits as
      /// kept.
      /// </summary>
      private bool m_isSavedAtClose = true;

      public Page_LincolnDouglas_Settings()
      {
         InitializeComponent();
         // Runs after InitializeComponent because button_Defaults is a XAML field that stays null
         // until the markup is loaded.
         _Init();
      }

      private void _Init()
      {
         // Set button actions
         button_Defaults.Clicked += _Callback_Defaults_Clicked;

         // Set toolbar buttons
         ToolbarItem button_Cancel = new ToolbarItem
         {
            Text = "X",
            IconImageSource = "Graphics/settings.png",
            Order = ToolbarItemOrder.Primary,
            Priority = 1
         };
         ToolbarItems.Add(button_Cancel);
         // Clicking this "X" toolbar item abandons the edits.
         button_Cancel.Clicked += _Callback_cancelButton_Clicked;

         Title = "Lincoln Douglas Settings";
      }


      async void _Callback_cancelButton_Clicked(object sender, EventArgs e)
      {
         // close page
         m_isSavedAtClose = false;
         // Popping the page leads to OnDisappearing, which reports Closing with false because the
         // flag was cleared first.
         await Navigation.PopAsync();
      }

      async void _Callback_Defaults_Clicked(object sender, EventArgs e)
      {
         // confirm defaults
         if (await DisplayAlert("Reset to default values",
            "Are you sure you want to reset all Speech settings?",
            "Reset", "Do not reset"))
         {
            // reset values
            CSettings defaults = CSettings.GetDefaultValues();
            // Only the controls change here; the defaults reach CSettings only if the Closing
            // handler later reads the properties back.
            UpdateSettings(defaults);
         }
      }


      /// <summary>
      /// Copies each CSettings value into its control; a value whose control name is not found in
      /// the XAML is silently skipped.
      /// </summary>
      public void UpdateSettings(CSettings mySettings)
      {
         // durations
         Duration_AC = mySettings.LincolnDouglasDuration_AC;
         Duration_NegCrossOfAff = mySettings.LincolnDouglasDuration_NegCrossOfAff;
         Duration_NC = mySettings.LincolnDouglasDuration_NC;
         Duration_AffCrossOfNeg = mySettings.LincolnDouglasDurationAffCrossOfNeg;
         Duration_1AR = mySettings.LincolnDouglasDuration_1AR;
         Duration_NR = mySettings.LincolnDouglasDuration_NR;
         Duration_2AR = mySettings.LincolnDouglasDuration_2AR;
         Duration_PrepTime = mySettings.LincolnDouglasDuration_Prep;
         // switches
         MutuallyExclusiveTimers = mySettings.LincolnDouglas_AreTimersMutuallyExclusive;
         ShowTeamConfig = mySettings.LincolnDouglas_IsTeamConfigShown;
         ResetTimerWithLongClick = mySettings.LincolnDouglas_IsTimerResetByLongClick;
         IsAudioAlertsMuted = mySettings.LincolnDouglas_IsAudioAlertsMuted;
      }

      private TimeSpan _GetDuraton(string myName)
      {
         // A default TimeSpan is zero, so a missing picker reads as a zero duration.
         TimeSpan duration = new TimeSpan();

         // lookup the control
         CDurationPicker durationpicker = (CDurationPicker)FindByName("durationpicker_" + myName);
         if (durationpicker != null)
         {
            duration = durationpicker.Duration;
         }

         return duration;
      }
      private void _SetDuration(string myName, TimeSpan myDuration)
      {
         // lookup the control
         CDurationPicker durationpicker = (CDurationPicker)FindByName("durationpicker_" + myName);
         if (durationpicker != null)
         {
            durationpicker.Duration = myDuration;
         }
      }

      private bool _GetBool(string myName)
      {
         bool theValue = false;

         // look up the switch by name
         Object obj = FindByName(myName);
         // A missing name or a non-Switch element gives false rather than an error.
         if (obj != null && obj is Switch)
         {
            Switch this_switch = (Switch)obj;
            theValue = this_switch.IsToggled;
         }
         return theValue;
      }

      private void _SetBool(string myName, bool myValue)
      {
         // look up the switch by name
         Object obj = FindByName(myName);
         if (obj != null && obj is Switch)
         {
            Switch the_switch = (Switch)obj;
            the_switch.IsToggled = myValue;
         }
      }




      protected override void OnDisappearing()
      {
         // Fires before the base call so subscribers see the controls' values while the page is
         // still intact.
         _FireEvent(ePageSettingsEvent.Closing, m_isSavedAtClose);

         base.OnDisappearing();
      }


      protected override bool OnBackButtonPressed()
      {
         // Marks a back-button exit as saving, even if the flag had been cleared earlier.
         m_isSavedAtClose = true;

         return base.OnBackButtonPressed();
      }


      private void _FireEvent(ePageSettingsEvent myEvent, object myContext)
      {
         // fire an event
         if (Events != null)
         {
            // Subscribers run synchronously, in order, inside OnDisappearing.
            Events(this, myEvent, myContext);
         }
      }



      #region properties
      /// <summary>
      /// Computed on every access from the picker; for example, Duration_AC resolves to the control
      /// "durationpicker_AC" and reads zero if it is absent.
      /// </summary>
      public TimeSpan Duration_AC
      {
         get { return _GetDuraton("AC"); }
         set { _SetDuration("AC", value); }
      }

      public TimeSpan Duration_NegCrossOfAff
      {
         get { return _GetDuraton("NegCrossOfAff"); }
         set { _SetDuration("NegCrossOfAff", value); }
      }

      public TimeSpan Duration_NC
      {
         get { return _GetDuraton("NC"); }
         set { _SetDuration("NC", value); }
      }

      public TimeSpan Duration_AffCrossOfNeg
      {
         get { return _GetDuraton("AffCrossOfNeg"); }
         set { _SetDuration("AffCrossOfNeg", value); }
      }

      public TimeSpan Duration_1AR
      {
         get { return _GetDuraton("1AR"); }
         set { _SetDuration("1AR", value); }
      }

      public TimeSpan Duration_NR
      {
         get { return _GetDuraton("NR"); }
         set { _SetDuration("NR", value); }
      }

      public TimeSpan Duration_2AR
      {
         get { return _GetDuraton("2AR"); }
         set { _SetDuration("2AR", value); }
      }

      public TimeSpan Duration_PrepTime
      {
         get { return _GetDuraton("PrepTime"); }
         set { _SetDuration("PrepTime", value); }
      }

      /// <summary>
      /// Switch properties pass the control's full name, with no prefix added.
      /// </summary>
      public bool MutuallyExclusiveTimers
      {
         get { return _GetBool("switch_IsTimerMutuallyExclusive"); }
         set { _SetBool("switch_IsTimerMutuallyExclusive", value); }
      }

      public Boolean ShowTeamConfig
      {
         get { return _GetBool("switch_IsTeamConfigShown"); }
         set { _SetBool("switch_IsTeamConfigShown", value); }
      }

      public Boolean ResetTimerWithLongClick
      {
         get { return _GetBool("switch_IsTimerResetByLongClick"); }
         set { _SetBool("switch_IsTimerResetByLongClick", value); }
      }

      public Boolean IsAudioAlertsMuted
      {
         get { return _GetBool("switch_IsAudioAlertsMuted"); }
         set { _SetBool("switch_IsAudioAlertsMuted", value); }
      }



      #endregion


      #region events
      /// <summary>
      /// Nested type of Events; myContext carries event-specific data, a bool for Closing.
      /// </summary>
      public delegate void Callback_PageSettings(Page sender, ePageSettingsEvent myevent, object myContext);
      #endregion
   }
}
