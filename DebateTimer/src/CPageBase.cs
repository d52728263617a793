/*
 * Base page for debate timer screens that pairs each CTimer with a CDebateTimerButton and keeps
 * the two in sync. _ConfigureButtonAndTimer links a timer and its button both ways, subscribes to
 * their events and adds the timer to m_listTimers. Button clicks go through
 * _Callback_timerButton_Click to start, pause, resume or reset a timer. Timer events come back
 * through _Callback_Timer_Event, which redraws the button and plays sound and vibration. Derived
 * pages must override IsAudioMuted, IsLongClickResetting and IsTimersMutuallyExclusive, and may
 * override _Reset and the UX hooks.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DebateTimer
{
    public partial class CPageBase : ContentPage, IDebatePage
    {
        /// <summary>
        /// Raised at the end of _Callback_Timer_Event, and only for events whose sender equals
        /// m_timerLastTouched, passing this page, the timer and the original event args.
        /// </summary>
        public event Callback_debatePage_ctimer_event LastTouchedTimerEvent;

        // Animate the TimerButton
        protected System.Action<object> m_actionAnimatedButtonClickShort;
        /// <summary>
        /// The long variant waits an extra 50 ms after fading back in, so it takes about 125 ms
        /// against 75 ms for the short one. Both are assigned in _Init and run on the UI thread
        /// with the button as argument.
        /// </summary>
        protected System.Action<object> m_actionAnimatedButtonClickLong;

        /// <summary>
        /// Both audio icons are loaded once per page instance, when the fields are initialised.
        /// </summary>
        protected ImageSource m_imagesourceAudio = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_AUDIO);
        protected ImageSource m_imagesourceAudioMute = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_AUDIO_MUTE);

        /// <summary>
        /// Holds each timer passed to _ConfigureButtonAndTimer. It drives the bulk text and style
        /// updates and the pausing of other timers when timers are mutually exclusive.
        /// </summary>
        protected List<CTimer> m_listTimers = new List<CTimer>();
        /// <summary>
        /// Set on every click of an enabled timer button and cleared by a confirmed reset. It
        /// decides which timer's events are forwarded through LastTouchedTimerEvent.
        /// </summary>
        protected CTimer m_timerLastTouched;

        /// <summary>
        /// Stays null until the first OnAppearing, so _DoesTimerNameFitButton reports true before
        /// then.
        /// </summary>
        private CResizeObjectEngine m_resizeEngine = null;
        // ================================================
        #region Creation
        public CPageBase()
        {
            this._Init();
        }

        private void _Init()
        {
            // The async lambda is stored as an Action<object>, so callers do not wait for the fade
            // to finish. A null argument passes the cast and is skipped, but any other type
            // throws.
            m_actionAnimatedButtonClickLong = async (object myParam) =>
            {
                CDebateTimerButton myButton = (CDebateTimerButton)myParam;

                if (myButton != null)
                {
                    await myButton.FadeTo(0.00, 25);
                    await Task.Delay(25);
                    await myButton.FadeTo(1.0, 25);
                    await Task.Delay(50);
                }
            };

            m_actionAnimatedButtonClickShort = async (object myParam) =>
            {
                CDebateTimerButton myButton = (CDebateTimerButton)myParam;

                if (myButton != null)
                {
                    await myButton.FadeTo(0.00, 25);
                    await Task.Delay(25);
                    await myButton.FadeTo(1.0, 25);
                }
            };
        }
        #endregion



        // Called by the the MasterDetailContainer
        protected override void OnAppearing()
        {
            base.OnAppearing();

            if(m_resizeEngine == null)
            {
                // Created only on the first appearance; later appearances reuse the same engine.
                m_resizeEngine = CResizeObjectEngine.CreateResizeEngine(this);
            }


        }

        #region View Updates

        protected virtual void _UpdateTeamPositionsUX() { }

        protected virtual void _UpdateTeamOrderUX() { }

        protected virtual void _UpdateAudioUX() { }
        #endregion

        /// <summary>
        /// A request for Running or Paused both mean "make this timer run". Any other state only
        /// pauses the timer if it is running.
        /// </summary>
        protected void _ChangeTimerState(CTimer myTimer, eCTimerState myNewState)
        {
            if(myTimer != null && !myTimer.Equals(TimeSpan.Zero))
            {
                if(myNewState == eCTimerState.Running || myNewState == eCTimerState.Paused)
                {
                    // Want to check if we only are allowed to
                    // run one timer at a time (ex. Uniform timing)
                    if (IsTimersMutuallyExclusive == true)
                    {
                        // Pause is called on every other timer, whatever state it is in.
                        foreach (CTimer myLoopThroughTimerInList in m_listTimers)
                        {
                            if (myTimer.Equals(myLoopThroughTimerInList) == false)
                            {
                                myLoopThroughTimerInList.Pause();
                            }
                        }
                    }

                    // A timer that is already Running is left as it is; only Paused, Stopped and
                    // NotStarted timers change.
                    if (myTimer.State == eCTimerState.Paused)
                    {
                        myTimer.Resume();
                    }
                    else if (myTimer.State == eCTimerState.Stopped)
                    {
                        myTimer.Start();
                    }
                    else if (myTimer.State == eCTimerState.NotStarted)
                    {
                        myTimer.Start();
                    }
                }
                else if (myTimer.State == eCTimerState.Running)
                {
                    myTimer.Pause();
                }
            }
        }


        
        // ================================================
        #region Timer Update UX
        protected void _UpdateAllTimerButtonsUX()
        {
            foreach(CTimer myTimer in m_listTimers)
            {
                _UpdateTimerButtonUX(myTimer);
            }
        }

        /// <summary>
        /// Chooses one of four styles. Running and done gives a red border of 3 with alert text;
        /// running but not done gives blue 3. Not running and done gives dark red 2 with disabled
        /// text; otherwise gray 1. Timers that are disabled or have no Context are left alone.
        /// </summary>
        protected void _UpdateTimerButtonUX(CTimer myTimer)
        {
            if (myTimer != null && myTimer.Context != null && myTimer.IsEnabled == true)
            {
                CDebateTimerButton myButton = (CDebateTimerButton)myTimer.Context;

                // ============
                // Color Changes:
                if (myTimer.State == eCTimerState.Running)
                {
                    if (true == myTimer.IsDone)
                    {
                        CGlobalAppResources.RunOnUIThread(() =>
                        {
                            myButton.BorderColor = Color.Red;
                            myButton.BorderWidth = 3;
                            myButton.TextColor = (Color)Application.Current.Resources["Color_Theme_Text_Alert"];
                        });
                    }
                    else
                    {
                        CGlobalAppResources.RunOnUIThread(() =>
                        {
                            myButton.BorderColor = Color.Blue;
                            myButton.BorderWidth = 3;
                            myButton.TextColor = (Color)Application.Current.Resources["Color_Theme_Text"];
                        });
                    }

                    // The early return means the forced redraw below only runs for timers that are
                    // not running.
                    return;
                }
                else 
                {
                    if (true == myTimer.IsDone)
                    {
                        CGlobalAppResources.RunOnUIThread(() =>
                        {
                            myButton.BorderColor = Color.DarkRed;
                            myButton.BorderWidth = 2;
                            myButton.TextColor = (Color)Application.Current.Resources["Color_Theme_Text_Disabled"];
                        });
                    }
                    else
                    {
                        CGlobalAppResources.RunOnUIThread(() =>
                        {
                            myButton.BorderColor = Color.Gray;
                            myButton.BorderWidth = 1;
                            myButton.TextColor = (Color)Application.Current.Resources["Color_Theme_Text"];
                        });
                    }
                }

                // ============
                // Force redraw
                var myVal = myButton.Text;
                // Setting the text to empty and then back makes the button re-render with its new
                // colours even though the text is unchanged.
                myButton.Text = "";
                myButton.Text = myVal;
            }

        }

        /// <summary>
        /// Returns true when no resize engine exists yet, so names count as fitting until the page
        /// has appeared.
        /// </summary>
        protected bool _DoesTimerNameFitButton(CTimer myTimer)
        {
            bool myResult = true;

            if(m_resizeEngine != null)
            {
                myResult = m_resizeEngine.DoesNameFitButton(myTimer);
            }

            return myResult;
        }

        protected void _UpdateAllTimerText()
        {
            foreach(CTimer myTimer in m_listTimers)
            {
                _UpdateTimerText(myTimer);
            }
        }

        /// <summary>
        /// Builds three lines: the preferred name, the remaining time in brackets, and the latest
        /// alarm name. The time format grows with the size of the value: 90 seconds shows as
        /// "01:30", 1 h 5 m 30 s as "01:05:30", and a day or more also shows the days. Nothing
        /// happens unless Context is a CDebateTimerButton.
        /// </summary>
        protected void _UpdateTimerText(CTimer myTimer)
        {
            // Get the button:
            if(myTimer.Context != null && myTimer.Context is CDebateTimerButton)
            {
                CDebateTimerButton myButton = (CDebateTimerButton)myTimer.Context;

                // Check if the TimerButton is enabled for use
                if (myButton.Timer.IsEnabled)
                {
                    // Empty when no alarm has fired yet, which leaves the third line blank.
                    string myAlarmName = myTimer.LatestAlarm != null ? myTimer.LatestAlarm.Name : "";

                    // Handles negatives
                    string myNegativeAddOn = (myTimer.RemainingDuration.TotalMilliseconds < 0) ? "-" : "";

                    // Custom TimeSpan format strings never print a sign, which is why the "-"
                    // above is added by hand. For example, 30 seconds past zero shows as "[ -00:30
                    // ]".
                    string myFormat;

                    // Smart Time Formatting:
                    if(Math.Abs(myTimer.RemainingDuration.TotalDays) >= 1)
                        myFormat = @"dd\ hh\:mm\:ss";
                    else if(Math.Abs(myTimer.RemainingDuration.TotalHours) >= 1)
                        myFormat = @"hh\:mm\:ss";
                    else
                        myFormat = @"mm\:ss";


                    string myTime = string.Format("{0}\n[ {1}{2} ]\n{3}", myTimer.NamePreferred, myNegativeAddOn, myTimer.RemainingDuration.ToString(myFormat), myAlarmName);
                    
                    CGlobalAppResources.RunOnUIThread(() =>
                    {
                        // _Callback_Timer_Event and _ConfigureButtonAndTimer call
                        // _UpdateTimerButtonUX right after this method, which sets the border and
                        // text colours again to match the timer's state.
                        myButton.TextColor = Color.Black;
                        myButton.BorderColor = Color.Black;
                        myButton.Text = myTime;

                        // Fills the button in proportion to the timer's PercentComplete.
                        if (myTimer.Context is CDebateTimerButton)
                        {
                            ((CDebateTimerButton)myTimer.Context).FillPercent = myTimer.PercentComplete;

                        }
                    });
                }
                else // Not used
                {
                    CGlobalAppResources.RunOnUIThread(() =>
                    {
                        myButton.BorderColor = Color.DarkGray;
                        myButton.TextColor = Color.DarkGray;

                        // Assigning a slightly different string first forces a real change of
                        // Text, so the button re-renders even if it already shows the same "Not
                        // Used" label.
                        myButton.Text = string.Format("{0}\nNot Used ", myTimer.NamePreferred);
                        myButton.Text = string.Format("{0}\nNot Used", myTimer.NamePreferred);
                    });
                }



            }
        }
        #endregion
        // ================================================
        #region Notifications/Feedback
        protected void _PlayAlert(eTimerNotificationType myType)
        {
            // Only the sound depends on the mute setting; the vibration in _BuzzAlert is played
            // either way.
            if (false == IsAudioMuted)
            {
            
                // Play in background thread:
                System.Threading.ThreadPool.QueueUserWorkItem(myFoo =>
                {
                    App.AlarmFeedback.RingDevice(myType);
                });

            }
        }

        /// <summary>
        /// Maps each notification type to a vibration pattern. Alarm gives one buzz of 500. Done
        /// gives three buzzes of 200, 250 ms apart. Reset gives two buzzes of 100, 250 ms apart.
        /// Start, Pause, Resume and Stop give a single buzz of 100, and any other type gives none.
        /// </summary>
        protected void _BuzzAlert(eTimerNotificationType myType)
        {
            System.Action myAction = null;

            switch (myType)
            {
                case eTimerNotificationType.Alarm:
                    myAction = (() => { App.AlarmFeedback.BuzzDevice(500); });
                    break;

                case eTimerNotificationType.Done:
                    // The async lambda becomes async void when stored as an Action. Its awaits
                    // release the UI thread between buzzes instead of blocking it.
                    myAction = (async () =>
                    {
                        App.AlarmFeedback.BuzzDevice(200);
                        await Task.Delay(250);

                        App.AlarmFeedback.BuzzDevice(200);
                        await Task.Delay(250);

                        App.AlarmFeedback.BuzzDevice(200);
                    });

                    break;

                case eTimerNotificationType.Reset:
                    myAction = (async () =>
                    {
                        App.AlarmFeedback.BuzzDevice(100);
                        await Task.Delay(250);

                        App.AlarmFeedback.BuzzDevice(100);
                    });
                    break;

                case eTimerNotificationType.Start:
                case eTimerNotificationType.Pause:
                case eTimerNotificationType.Resume:
                case eTimerNotificationType.Stop:
                    myAction = (() => { App.AlarmFeedback.BuzzDevice(100); });
                    break;

                default:
                    break;
            }

            if (myAction != null)
            {
                // Play in background thread:
                System.Threading.ThreadPool.QueueUserWorkItem(myFoo =>
                {
                    // Have to do this or the buzzer does not buzz!
                    CGlobalAppResources.RunOnUIThread(myAction);
                });
            }
        }
        #endregion


        #region Callbacks


        protected virtual void _Callback_button_AudioMute_Clicked(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The confirmation dialog runs on the main thread. On Yes it plays the Reset vibration,
        /// calls the derived page's _Reset, and clears m_timerLastTouched so events stop being
        /// forwarded until the next button click.
        /// </summary>
        protected async void _Callback_button_Reset_Clicked(Object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (true == await DisplayAlert("Reset all timers", "Do you want to reset all timers?", "Yes", "No"))
                    {
                        _BuzzAlert(eTimerNotificationType.Reset);
                        _Reset();

                        m_timerLastTouched = null;
                    }
                });
            }
            catch (Exception ex)
            {
                ((CDebateTimerButton)m_listTimers[0].Context).Text = ex.GetType().FullName;
                // The catch writes the exception's type name on the first timer button and any
                // inner exception's type name on the second. It assumes at least one, or two,
                // timers are registered.
                if (ex.InnerException != null)
                {
                    ((CDebateTimerButton)m_listTimers[1].Context).Text = ex.InnerException.GetType().FullName;
                }
            }
        }

        protected void _Callback_team_position_toggled(Object sender, ToggledEventArgs e)
        {
            _UpdateTeamPositionsUX();
        }

        protected void _Callback_team_order_toggled(Object sender, ToggledEventArgs e)
        {
            _UpdateTeamOrderUX();
        }
        #endregion

        /// <summary>
        /// Does nothing in the base class; derived pages reset their own timers here.
        /// </summary>
        protected virtual void _Reset() { }

        // Handles virtual method calls and other so this isn't called in the constructor
        protected void _ConfigureButtonAndTimer(CTimer myTimer, CDebateTimerButton myButton)
        {
            this._ConfigureButtonAndTimer(myTimer, myButton, null);
        }

        /// <summary>
        /// The order matters: the category is set, both links are made and the timer is added to
        /// the list before the first draw. Calling this twice for the same pair subscribes the
        /// handlers twice and adds the timer to the list twice.
        /// </summary>
        protected void _ConfigureButtonAndTimer(CTimer myTimer, CDebateTimerButton myButton, string myCategory)
        {
            // Set the category if exists
            if (myCategory != null)
            {
                myTimer.SetCategory(myCategory);
            }

            myButton.ButtonClick += this._Callback_timerButton_Click;

            myTimer.Events += this._Callback_ctimer_Event;
            // Context must be set before the draw calls below, since both of them skip a timer
            // whose Context is null.
            myTimer.Context = myButton;

            myButton.Timer = myTimer;
            m_listTimers.Add(myTimer);

            this._UpdateTimerText(myTimer);
            this._UpdateTimerButtonUX(myTimer);
        }

        // Can return a bool to say cancel the normal ring
        protected virtual void _Timer_Alarm_Signal(CTimerAlarm myAlarm, out bool myCancelAlarm)
        {
            // The default never cancels, so the normal sound and vibration play.
            myCancelAlarm = false;
        }


        // Gets called when the ctimerbutton is clicked
        // and handles long and short time presses
        protected void _Callback_timerButton_Click(CDebateTimerButton myButton, eCDebateTimerButtonClickType myClickType)
        {
            // Clicks on a disabled timer are ignored entirely and do not change
            // m_timerLastTouched.
            if (myButton.Timer.IsEnabled == true)
            {
                if (myClickType == eCDebateTimerButtonClickType.Short)
                {
                    _Callback_timer_ShortClick(myButton);
                    m_timerLastTouched = myButton.Timer;
                }
                else if (myClickType == eCDebateTimerButtonClickType.Long
                    || myClickType == eCDebateTimerButtonClickType.VeryLong)
                {
                    // A long or very long press resets the timer only when the page allows it;
                    // otherwise it behaves like a short click.
                    if (this.IsLongClickResetting == true)
                    {
                        System.Threading.ThreadPool.QueueUserWorkItem(myFoo =>
                        {
                            CGlobalAppResources.RunOnUIThread(m_actionAnimatedButtonClickLong, myButton);
                        });
                        
                        // Reset is called directly rather than through _ChangeTimerState, so other
                        // timers are not paused.
                        myButton.Timer.Reset();
                        m_timerLastTouched = myButton.Timer;

                    }
                    else
                    {
                        _Callback_timer_ShortClick(myButton);
                        m_timerLastTouched = myButton.Timer;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the timer. A running timer is paused directly, while Paused, NotStarted and
        /// Stopped timers go through _ChangeTimerState so that mutual exclusion is applied.
        /// </summary>
        protected void _Callback_timer_ShortClick(CDebateTimerButton myButton)
        {
            CTimer myTimer = null;
            // If reading Timer throws, myTimer stays null and the click does nothing.
            try
            {
               myTimer = myButton.Timer;
            }
            catch { }

            if (myTimer != null)
            {
                System.Threading.ThreadPool.QueueUserWorkItem(myFoo =>
                {
                    CGlobalAppResources.RunOnUIThread(m_actionAnimatedButtonClickShort, myButton);
                });

                switch(myTimer.State)
                {
                    case eCTimerState.Running:
                        myTimer.Pause();
                        break;

                    case eCTimerState.Paused:
                        this._ChangeTimerState(myTimer, eCTimerState.Running);
                        break;

                    case eCTimerState.NotStarted:
                        this._ChangeTimerState(myTimer, eCTimerState.Running);
                        break;

                    case eCTimerState.Stopped:
                        this._ChangeTimerState(myTimer, eCTimerState.Running);
                        break;

                    default:
                        break;
                }
            }
        }

        protected virtual void _Callback_pageSettings_Event(Page sender, ePageSettingsEvent myevent, object myContext)
        {
        }

        // Allow overloading
        protected void _Callback_ctimer_Event(CTimer sender, CTimerEventArgs e)
        {
            _Callback_Timer_Event(sender, e);
        }

        /// <summary>
        /// Every event redraws the timer's text and button style. Start, Stop, Pause, Resume, Reset
        /// and matched alarms also play sound and vibration.
        /// </summary>
        protected virtual void _Callback_Timer_Event(CTimer sender, CTimerEventArgs e)
        {
            CTimer myTimer = sender;

            switch(e.Event)
            {
                case eCTimerEvent.Tick:
                    _UpdateTimerText(myTimer);
                    _UpdateTimerButtonUX(myTimer);

                    break;

                case eCTimerEvent.Alarm:
                    // Context is expected to hold a CTimerAlarm array; any other type makes the
                    // cast throw.
                    CTimerAlarm[] myAlarms = (CTimerAlarm[])e.Context;

                    if (myAlarms != null && myAlarms.Length > 0)
                    {
                        CTimerAlarm myTheNewAlarm = null;

                        // Picks the alarm whose AlarmTime exactly equals the remaining time in
                        // seconds, and the last match wins. If none matches, the button is redrawn
                        // but no alert plays.
                        foreach (CTimerAlarm myAlarm in myAlarms)
                        {
                            if (e.RemainingTime.TotalSeconds == myAlarm.AlarmTime.TotalSeconds)
                            {
                                myTheNewAlarm = myAlarm;
                            }
                        }

                        _UpdateTimerText(myTimer);
                        _UpdateTimerButtonUX(myTimer);

                        if (myTheNewAlarm != null)
                        {
                            bool myCancelAlarm = false;
                            // A derived page can set myCancelAlarm to true to suppress both the
                            // sound and the vibration for this alarm.
                            _Timer_Alarm_Signal(myTheNewAlarm, out myCancelAlarm);

                            // Only do if true!
                            if (myCancelAlarm == false)
                            {
                                _PlayAlert(myTheNewAlarm.BuzzNotificationType);
                                _BuzzAlert(myTheNewAlarm.BuzzNotificationType);
                            }
                        }
                    }

                    break;

                case eCTimerEvent.Start:
                    _UpdateTimerText(myTimer);
                    _UpdateTimerButtonUX(myTimer);

                    _PlayAlert(eTimerNotificationType.Start);
                    _BuzzAlert(eTimerNotificationType.Start);


                    break;

                case eCTimerEvent.Stop:
                    _UpdateTimerText(myTimer);
                    _UpdateTimerButtonUX(myTimer);

                    _PlayAlert(eTimerNotificationType.Stop);
                    _BuzzAlert(eTimerNotificationType.Stop);

                    break;

                case eCTimerEvent.Pause:
                    _UpdateTimerText(myTimer);
                    _UpdateTimerButtonUX(myTimer);

                    _PlayAlert(eTimerNotificationType.Pause);
                    _BuzzAlert(eTimerNotificationType.Pause);

                    break;
                    
                case eCTimerEvent.Resume:
                    _UpdateTimerText(myTimer);
                    _UpdateTimerButtonUX(myTimer);

                    _PlayAlert(eTimerNotificationType.Resume);
                    _BuzzAlert(eTimerNotificationType.Resume);

                    break;

                case eCTimerEvent.Reset:
                    _UpdateTimerText(myTimer);
                    _UpdateTimerButtonUX(myTimer);

                    _PlayAlert(eTimerNotificationType.Reset);
                    _BuzzAlert(eTimerNotificationType.Reset);

                    break;

                // Created, NameChange and any event not listed above only redraw the button.
                case eCTimerEvent.Created:
                case eCTimerEvent.NameChange:
                default:
                    _UpdateTimerText(myTimer);
                    _UpdateTimerButtonUX(myTimer);

                    break;
            }

            // The event is forwarded only after local handling is done, and only when a handler is
            // attached.
            if(myTimer.Equals(m_timerLastTouched) && LastTouchedTimerEvent != null)
            {
                LastTouchedTimerEvent(this, myTimer, e);
            }
        }


        #region View Settings 

        /// <summary>
        /// The base getters throw, so derived pages must override all three. IsAudioMuted is read
        /// by _PlayAlert, IsLongClickResetting on long clicks, and IsTimersMutuallyExclusive
        /// whenever a timer is started or resumed through _ChangeTimerState.
        /// </summary>
        public virtual bool IsAudioMuted { get { throw new NotImplementedException(); } }
        public virtual bool IsLongClickResetting { get { throw new NotImplementedException(); } }
        public virtual bool IsTimersMutuallyExclusive { get { throw new NotImplementedException(); } }
        #endregion

    }
}
