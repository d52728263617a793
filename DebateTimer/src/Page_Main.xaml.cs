/*
 * Builds the app's main menu page, whose image buttons and surrounding layouts open the Public
 * Forum, Lincoln-Douglas and Speech timer pages, two web-content pages, and a help page. Each
 * click handler first awaits a short fade animation on the UI thread, then pushes its target only
 * if this page is the top of App.Navigation's stack, so repeated taps cannot stack duplicates.
 * Timer and content pages are created on first use and kept in fields or a URL-keyed dictionary,
 * so later visits reuse the same instances and their state. The three timer pages report their
 * last-touched timer back through an event, which rewrites a summary label under the matching menu
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DebateTimer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page_Main : ContentPage
    {
        #region DATA
        /// <summary>
        /// Fade-out/fade-in feedback shared by all click handlers; returns a Task&lt;object&gt;
        /// only to match the delegate type that CGlobalAppResources.RunOnUIThread is given.
        /// </summary>
        private Func<object, Task<object>> m_funcAnimatedButtonClick;

        /// <summary>
        /// Timer pages are created lazily by their click handlers and then reused, so a timer keeps
        /// running and its label keeps updating after the user navigates back.
        /// </summary>
        private Page_PublicForum m_pagePublicForum;
        private Page_LincolnDouglas m_pageLincolnDouglas;
        private Page_Speech m_pageSpeech;
        /// <summary>
        /// One Page_Questions per URL, so each content page is built once and reused on later
        /// visits.
        /// </summary>
        private Dictionary<string, Page_Questions> m_dictQuestionPages = new Dictionary<string, Page_Questions>();
        #endregion

        #region INIT
        public Page_Main()
        {
            this.InitializeComponent();
            _Init();
        }

        private void _Init()
        {
            label_Title.Text = App.IsDemo ? Constants._DEFAULT_APPLICATION_DEMO_NAME : Constants._DEFAULT_APPLICATION_NAME;

            button_PublicForum.Source = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_DEBATE_PUBLIC_FORUM);
            button_PublicForum.Clicked += _Callback_button_PublicForum_Clicked;
            // The layout tap passes a null sender; this handler animates button_PublicForum
            // directly, so the fade still plays.
            layout_PF.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => _Callback_button_PublicForum_Clicked(null, null)) });

            button_LincolnDouglas.Source = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_DEBATE_LINCOLN_DOUGLAS);
            button_LincolnDouglas.Clicked += _Callback_button_LincolnDouglas_Clicked;
            layout_LD.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => _Callback_button_LincolnDouglas_Clicked(null, null)) });

            button_Speech.Source = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_DEBATE_SPEECH);
            button_Speech.Clicked += _Callback_button_Speech_Clicked;
            layout_Speech.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => _Callback_button_Speech_Clicked(null, null)) });

            button_EventInfo.Source = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_DEBATE_QUESTIONS);
            button_EventInfo.Clicked += _Callback_button_EventInformation_Clicked;
            // Unlike the other entries, this recognizer is attached to the button itself rather
            // than a layout.
            button_EventInfo.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => _Callback_button_EventInformation_Clicked(null, null)) });

            button_Questions.Source = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_DEBATE_QUESTIONS);
            button_Questions.Clicked += _Callback_button_Questions_Clicked;
            // The Questions handler animates its sender, so a tap on the layout (null sender)
            // navigates without the fade.
            layout_Questions.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => _Callback_button_Questions_Clicked(null, null)) });

            // The menu is a root page: no bar or back button here, while every page pushed from it
            // turns both on.
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);

            m_funcAnimatedButtonClick = async (object myObject) =>
            {
                // Non-button senders, including the null sender from layout taps, skip the
                // animation and complete at once.
                if (null != myObject && myObject is ImageButton)
                {
                    ImageButton myButton = (ImageButton)myObject;
                    // 25 ms out, 25 ms pause, 25 ms in, 50 ms pause: roughly 125 ms of feedback
                    // that callers await before navigating.
                    await myButton.FadeTo(0, 25);
                    await Task.Delay(25);
                    await myButton.FadeTo(1, 25);
                    await Task.Delay(50);
                }
                return null;
            };


            // Help Menu
            button_Info.Source = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_INFO);
            button_Info.Clicked += Button_Help_Clicked;
        }
        #endregion


        #region METHOD_Override
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        #endregion

        #region METHOD_Callbacks
        private async void Button_Help_Clicked(object sender, EventArgs e)
        {
            await CGlobalAppResources.RunOnUIThread(m_funcAnimatedButtonClick, sender);
            // Only push when this page is the top of the stack; a second tap arriving after a page
            // was pushed finds another page on top and does nothing.
            if (0 < App.Navigation.NavigationStack.Count && App.Navigation.NavigationStack[App.Navigation.NavigationStack.Count - 1].Equals(this))
            {
                Page_Help pageHelp = new Page_Help();
                NavigationPage.SetHasNavigationBar(pageHelp, true);
                NavigationPage.SetHasBackButton(pageHelp, true);
                await Navigation.PushAsync(pageHelp);
            }
        }
        private async void _Callback_button_EventInformation_Clicked(object sender, EventArgs e)
        {
            await CGlobalAppResources.RunOnUIThread(m_funcAnimatedButtonClick, sender);
            await _CreateInformationPage(Constants._DEFAULT_URL_DEBATE_EVENT_INFORMATION, "Event Information");
        }
        private async Task _CreateInformationPage(string myUrl, string myDescription)
        {
            // Same top-of-stack guard as the other handlers, so quick double taps push the page
            // only once.
            if (0 < App.Navigation.NavigationStack.Count && App.Navigation.NavigationStack[App.Navigation.NavigationStack.Count - 1].Equals(this))
            {
                Page_Questions newPage = null;
                if (m_dictQuestionPages.ContainsKey(myUrl) == false)
                {
                    m_dictQuestionPages[myUrl] = new Page_Questions(myUrl);
                }
                newPage = m_dictQuestionPages[myUrl];
                NavigationPage.SetHasNavigationBar(newPage, true);
                NavigationPage.SetHasBackButton(newPage, true);
                // Title is reassigned on every visit, so the description passed by the most recent
                // caller wins.
                newPage.Title = myDescription;

                await Navigation.PushAsync(newPage);
            }
        }

        private async void _Callback_button_Questions_Clicked(object sender, EventArgs e)
        {
            await CGlobalAppResources.RunOnUIThread(m_funcAnimatedButtonClick, sender);
            await _CreateInformationPage(Constants._DEFAULT_URL_DEBATE_JUDGING_RESOURCES, "Judging Resources");
        }

        private async void _Callback_button_LincolnDouglas_Clicked(object sender, EventArgs e)
        {
            // Animates the button explicitly instead of using sender, so layout taps also show the
            // fade.
            await CGlobalAppResources.RunOnUIThread(m_funcAnimatedButtonClick, button_LincolnDouglas);
            if (0 < App.Navigation.NavigationStack.Count && App.Navigation.NavigationStack[App.Navigation.NavigationStack.Count-1].Equals(this))
            {
                if (null == m_pageLincolnDouglas)
                {
                    m_pageLincolnDouglas = new Page_LincolnDouglas();
                    // Subscribed once, at creation, so the label handler is never attached twice
                    // to the same page.
                    m_pageLincolnDouglas.LastTouchedTimerEvent += _Callback_page_lasttouchedtimer_Event;
                }
                NavigationPage.SetHasNavigationBar(m_pageLincolnDouglas, true);
                NavigationPage.SetHasBackButton(m_pageLincolnDouglas, true);
                await Navigation.PushAsync(m_pageLincolnDouglas);
            }
        }
        private async void _Callback_button_PublicForum_Clicked(object sender, EventArgs e)
        {
            await CGlobalAppResources.RunOnUIThread(m_funcAnimatedButtonClick, button_PublicForum);
            if (0 < App.Navigation.NavigationStack.Count && App.Navigation.NavigationStack[App.Navigation.NavigationStack.Count - 1].Equals(this))
            {
                if (null == m_pagePublicForum)
                {
                    m_pagePublicForum = new Page_PublicForum();
                    m_pagePublicForum.LastTouchedTimerEvent += _Callback_page_lasttouchedtimer_Event;
                }
                NavigationPage.SetHasNavigationBar(m_pagePublicForum, true);
                NavigationPage.SetHasBackButton(m_pagePublicForum, true);
                await Navigation.PushAsync(m_pagePublicForum);
            }
        }
        private async void _Callback_button_Speech_Clicked(object sender, EventArgs e)
        {
            await CGlobalAppResources.RunOnUIThread(m_funcAnimatedButtonClick, button_Speech);
            if (0 < App.Navigation.NavigationStack.Count && App.Navigation.NavigationStack[App.Navigation.NavigationStack.Count - 1].Equals(this))
            {
                if (null == m_pageSpeech)
                {
                    m_pageSpeech = new Page_Speech();
                    m_pageSpeech.LastTouchedTimerEvent += _Callback_page_lasttouchedtimer_Event;
                }
                NavigationPage.SetHasNavigationBar(m_pageSpeech, true);
                NavigationPage.SetHasBackButton(m_pageSpeech, true);
                // Reapplied before every push, so the page opens on the speech type stored in
                // settings, even when the page instance is reused.
                m_pageSpeech.SelectedSpeechType = CSettings.Settings.Speech_LastSelectedSpeech;
                await Navigation.PushAsync(m_pageSpeech);
            }
        }
        /// <summary>
        /// Chooses the label by matching the raising page against the three cached pages; a page
        /// that matches none leaves myLabel null, and the event is ignored.
        /// </summary>
        void _Callback_page_lasttouchedtimer_Event(Page myPage, CTimer myTimer, CTimerEventArgs e)
        {
            Label myLabel = null;
            if (myPage.Equals(m_pageLincolnDouglas))
            {
                myLabel = label_TimerLincolnDouglas;
            }
            else if (myPage.Equals(m_pagePublicForum))
            {
                myLabel = label_TimerPublicForm;
            }
            else if (myPage.Equals(m_pageSpeech))
            {
                myLabel = label_TimerSpeech;
            }
            string myText = "";
            if (null != myLabel)
            {
                // Start, pause, tick and alarm events show the timer summary; any other event kind
                // clears the label.
                switch (e.Event)
                {
                    case eCTimerEvent.Start:
                    case eCTimerEvent.Pause:
                    case eCTimerEvent.Tick:
                    case eCTimerEvent.Alarm:
                        int liCount = 0;
                        // Four slots fit the maximum of category, name, time and alarm name.
                        // Unused slots stay empty, so the joined text always has three line
                        // breaks, with blank trailing lines.
                        string[] lsaToDisplay = new string[4] { "", "", "", "" };
                        // The format is chosen by magnitude, so an overrun timer picks its format
                        // the same way as one with time left. Example: -75 seconds has
                        // |TotalHours| < 1, giving mm\:ss.
                        string lsFormat = 1d <= Math.Abs(myTimer.RemainingDuration.TotalDays)
                            ? @"dd\ hh\:mm\:ss"
                            : 1d <= Math.Abs(myTimer.RemainingDuration.TotalHours)
                                ? @"hh\:mm\:ss"
                                : @"mm\:ss";
                        if (false == string.IsNullOrWhiteSpace(myTimer.Category))
                        {
                            lsaToDisplay[liCount++] = myTimer.Category;
                        }
                        if (false == string.IsNullOrWhiteSpace(myTimer.Name))
                        {
                            lsaToDisplay[liCount++] = myTimer.Name;
                        }
                        // Custom TimeSpan formats drop the sign, so "-" is added by hand. Example:
                        // -75 seconds gives "[ -01:15 ]", and 90 seconds gives "[ 01:30 ]".
                        lsaToDisplay[liCount++] = string.Format("[ {0}{1} ]", 0d > myTimer.RemainingDuration.TotalMilliseconds ? "-" : "", myTimer.RemainingDuration.ToString(lsFormat));
                        if (null != myTimer.LatestAlarm)
                        {
                            lsaToDisplay[liCount++] = myTimer.LatestAlarm.Name;
                        }
                        myText = string.Join("\n", lsaToDisplay);
                        break;
                    default:
                        myText = "";
                        break;
                }
                // The label is written inside RunOnUIThread, so the update runs on the UI thread
                // whatever thread raised the timer event. The call is not awaited, since this
                // handler is synchronous.
                CGlobalAppResources.RunOnUIThread(() =>
                {
                    myLabel.Text = myText;
                    // IsDone picks the alert colour from the application's resources; a timer that
                    // is not done reverts to the normal theme text colour.
                    if (myTimer.IsDone)
                    {
                        myLabel.TextColor = (Color)Application.Current.Resources["Color_Theme_Text_Alert"];
                    }
                    else
                    {
                        myLabel.TextColor = (Color)Application.Current.Resources["Color_Theme_Text"];
                    }
                });
            }
        }
        #endregion
    }
}
