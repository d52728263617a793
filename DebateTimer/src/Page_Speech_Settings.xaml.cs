/*
 * A settings page for speech timing that keeps separate speech and prep durations for each speech
 * type while the user switches types in a picker. Before each switch, the durations shown are
 * compared with that type's defaults, and any edits are kept in SpeechDurationsChanges. When the
 * page disappears, the current type's edits are stored and a Closing event is raised. That event
 * carries whether the page was left with a save, which is false only after the toolbar X button.
 * The switch settings are read and written by looking up named controls.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DebateTimer
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class Page_Speech_Settings : ContentPage
  {
    public static RootPickerModel_Time PickerStuff { get; private set; } = new RootPickerModel_Time();
    /// <summary>
    /// The speech type whose durations the duration pickers currently show, so its edits can be
    /// saved before the pickers are overwritten.
    /// </summary>
    eSpeechType m_lastSelectedSpeechType;
    public delegate void Callback_PageSettings(Xamarin.Forms.Page sender, ePageSettingsEvent myevent, object myContext);
    public event Callback_PageSettings Events;
    /// <summary>
    /// Passed as the context of the Closing event; the toolbar X button clears it, and the hardware
    /// back button sets it again.
    /// </summary>
    bool m_isSavedAtClose = true;

    /// <summary>
    /// In the event that the individual debate settings are changed, they are stored here
    /// when the user navigates to a different Speech Event
    /// </summary>
    public Dictionary<eSpeechType, CSpeechDurations> SpeechDurationsChanges { get; private set; } = new Dictionary<eSpeechType, CSpeechDurations>();

    public Page_Speech_Settings()
    {
      InitializeComponent();
      _Init();
    }

    void _Init()
    {
      // The toolbar button added below closes the page without saving, unlike the back button.
      button_Defaults.Clicked += _Callback_Defaults_Clicked;
      this.picker_speechType.SelectedIndexChanged += _Callback_picker_speechType_SelectedIndexChanged;
      Xamarin.Forms.ToolbarItem cancelbutton = new ToolbarItem()
      {
        Text = "X",
        IconImageSource = "Graphics/settings.png",
        Order = ToolbarItemOrder.Primary,
        Priority = 1,
      };
      this.ToolbarItems.Add(cancelbutton);
      cancelbutton.Clicked += _Callback_cancelButton_Clicked;
      this.Title = "Speech Settings";
    }

    private void _Callback_picker_speechType_SelectedIndexChanged(object sender, EventArgs e)
    {
      CDebatePicker_Speech picker = (CDebatePicker_Speech)sender;
      _DetermineIfSelectedTypeHasChanged(picker.SelectedSpeechType);
      // This must run after the call above, which still needs the previous type to save its edits.
      m_lastSelectedSpeechType = picker.SelectedSpeechType;
    }

    /// <summary>
    /// Saves the shown durations under the previous type only if they differ from that type's
    /// defaults, then loads the new type's durations. Saved edits take priority over GetDurations.
    /// For example, leaving a type whose speech was edited from 7:00 to 8:00 stores 8:00 for it, so
    /// returning to it shows 8:00 again.
    /// </summary>
    void _DetermineIfSelectedTypeHasChanged(eSpeechType mySpeechType)
    {
      // Unknown means nothing was selected before, so on the first selection there are no edits to
      // preserve.
      if(m_lastSelectedSpeechType != eSpeechType.Unknown)
      {
        CSpeechDurations defaultDuration = CSpeechDurations.GetDurations(m_lastSelectedSpeechType);
        CSpeechDurations configured = this.ConfiguredDurations;
        // A type left at its defaults gets no new entry, but an entry stored earlier stays in
        // place.
        if (!configured.Equals(defaultDuration))
        { // if the current durations have changed, preserve them for navigation purposes
          SpeechDurationsChanges[m_lastSelectedSpeechType] = configured;
        }
      }
      if (this.SpeechDurationsChanges.ContainsKey(mySpeechType))
      {
        CSpeechDurations configured = this.SpeechDurationsChanges[mySpeechType];
        _SetDuration("Speech", configured.Speech);
        _SetDuration("Prep", configured.PrepTime);
      }
      else
      {
        CSpeechDurations configured = CSpeechDurations.GetDurations(mySpeechType);
        // If no durations exist or either one is negative, the pickers keep the previous type's
        // values.
        if (configured != null && 0 <= configured.Speech.TotalSeconds && 0 <= configured.PrepTime.TotalSeconds)
        {
          _SetDuration("Speech", configured.Speech);
          _SetDuration("Prep", configured.PrepTime);
        }
      }
    }

    async void _Callback_cancelButton_Clicked(object sender, EventArgs e)
    {
      // Cleared before popping because OnDisappearing reads this flag when it raises Closing.
      m_isSavedAtClose = false;
      await this.Navigation.PopAsync();
    }

    async void _Callback_Defaults_Clicked(object sender, EventArgs e)
    {
      // DisplayAlert returns true only when the "Reset" button is chosen.
      if (await this.DisplayAlert("Reset to default values", "Are you sure you want to reset all Speech settings?", "Reset", "Do not reset"))
      {
        CSettings settings = CSettings.GetDefaultValues();
        this.UpdateSettings(settings);

        // Stores defaults for every speech type except Unknown, so earlier edits to types not
        // shown are replaced too. Only the selected type's pickers are refreshed on screen.
        foreach (var item in Enum.GetValues(typeof(eSpeechType)))
        {
          eSpeechType speechType = (eSpeechType)item;
          if (speechType == eSpeechType.Unknown)
            continue;

          CSpeechDurations defaultValues = CSpeechDurations.GetDefaultDurations(speechType);
          SpeechDurationsChanges[speechType] = defaultValues; // store changes so that they don't get overwritten when a different speech type is selected in the Picker
          if(this.SelectedSpeechType == speechType && defaultValues != null)
          {
            _SetDuration("Speech", defaultValues.Speech);
            _SetDuration("Prep", defaultValues.PrepTime);
          }
        }
      }
    }

    public void UpdateSettings(CSettings mySettings)
    {
      this.MutuallyExclusiveTimers = mySettings.Speech_AreTimersMutuallyExclusive;
      this.ResetTimerWithLongClick = mySettings.Speech_IsTimerResetByLongClick;
      this.IsAudioAlertsMuted = mySettings.Speech_IsAudioAlertsMuted;
      this.IsHandSignalVisible = mySettings.Speech_IsHandSignalVisible;
    }

    /// <summary>
    /// Returns a zero TimeSpan when no control is named "durationpicker_" plus the given name. A
    /// named control of another type makes the cast throw.
    /// </summary>
    TimeSpan _GetDuraton(string myName)
    {
      TimeSpan retValue = new TimeSpan();
      CDurationPicker picker = (CDurationPicker)this.FindByName(string.Format("durationpicker_{0}", myName));
      if (picker != null)
      {
        retValue = picker.Duration;
      }
      return retValue;
    }

    void _SetDuration(string myName, TimeSpan myDuration)
    {
      CDurationPicker picker = (CDurationPicker)this.FindByName(string.Format("durationpicker_{0}", myName));
      if (picker != null)
      {
        picker.Duration = myDuration;
      }
    }

    /// <summary>
    /// Returns false when the named control is missing or is not a Switch; the setter below ignores
    /// such names.
    /// </summary>
    bool _GetBool(string myName)
    {
      bool retValue = false; ;
      var switchItem = this.FindByName(myName);
      if (switchItem != null)
      {
        if (switchItem is Xamarin.Forms.Switch)
        {
          Xamarin.Forms.Switch uiswitch = (Xamarin.Forms.Switch)switchItem;
          retValue = uiswitch.IsToggled;
        }
      }
      return retValue;
    }

    void _SetBool(string myName, bool myValue)
    {
      var switchItem = this.FindByName(myName);
      if (switchItem != null)
      {
        if (switchItem is Xamarin.Forms.Switch)
        {
          Xamarin.Forms.Switch uiswitch = (Xamarin.Forms.Switch)switchItem;
          uiswitch.IsToggled = myValue;
        }
      }
    }

    /// <summary>
    /// TryParse leaves 0 when the text does not parse, so "abc" or an empty entry reads as 0.
    /// </summary>
    int _GetInt(string myName)
    {
      int retValue = 0;
      var entry = this.FindByName(myName);
      if (entry != null)
      {
        if (entry is Xamarin.Forms.Entry)
        {
          Xamarin.Forms.Entry uientry = (Xamarin.Forms.Entry)entry;
          int.TryParse(uientry.Text, out retValue);
        }
      }
      return retValue;
    }

    void _SetInt(string myName, int myValue)
    {
      var entry = this.FindByName(myName);
      if (entry != null)
      {
        if (entry is Xamarin.Forms.Entry)
        {
          Xamarin.Forms.Entry uientry = (Xamarin.Forms.Entry)entry;
          uientry.Text = myValue.ToString();
        }
      }
    }

    /// <summary>
    /// Since the last and current types are the same here, this stores the current type's edits and
    /// reloads the same values. Closing is then raised with the save flag.
    /// </summary>
    protected override void OnDisappearing()
    {
      this._DetermineIfSelectedTypeHasChanged(this.SelectedSpeechType);
      this._FireEvent(ePageSettingsEvent.Closing, m_isSavedAtClose);
      base.OnDisappearing();
    }

    protected override bool OnBackButtonPressed()
    {
      // Leaving with the back button counts as saving, even after a previous X press cleared the
      // flag.
      m_isSavedAtClose = true;
      return base.OnBackButtonPressed();
    }
    private void _FireEvent(ePageSettingsEvent myEvent, object myContext)
    {
      // Skips raising the event when nothing is subscribed.
      if (Events != null)
      {
        Events(this, myEvent, myContext);
      }
    }

    public bool MutuallyExclusiveTimers
    {
      get => _GetBool("switch_IsTimerMutuallyExclusive");
      set => _SetBool("switch_IsTimerMutuallyExclusive", value);
    }
    public bool ResetTimerWithLongClick
    {
      get => _GetBool("switch_IsTimerResetByLongClick");
      set => _SetBool("switch_IsTimerResetByLongClick", value);
    }
    
    public bool IsAudioAlertsMuted
    {
      get => _GetBool("switch_IsAudioAlertsMuted");
      set => _SetBool("switch_IsAudioAlertsMuted", value);
    }


    public bool IsHandSignalVisible
    {
      get => _GetBool("switch_ShowHandSignals");
      set => _SetBool("switch_ShowHandSignals", value);
    }

    /// <summary>
    /// Reads and writes the picker directly, so setting it raises SelectedIndexChanged only as far
    /// as the picker itself does.
    /// </summary>
    public eSpeechType SelectedSpeechType
    {
      get 
      {
        return picker_speechType.SelectedSpeechType;
      }
      set
      {
        picker_speechType.SelectedSpeechType = value;
      }
    }

    public CSpeechDurations ConfiguredDurations
    {
      get
      {
        // Builds a new object from both duration pickers on every read;
        // _DetermineIfSelectedTypeHasChanged compares it with the defaults.
        return new CSpeechDurations(durationpicker_Speech.Duration, durationpicker_Prep.Duration);
      }
    }
  }
}
