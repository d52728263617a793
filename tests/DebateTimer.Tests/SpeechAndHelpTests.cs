/*
 * Covers the Speech page, its settings page, the Help page and the information web pages. Speech
 * tests pick an event, check each event's two timers and the stored last choice, and check
 * hand-signal images and settings that are kept per event and saved only by Back. The help and
 * information tests check the WebView's content, how its navigations are handled, and that the
 * information page is reused. Any setting a test changes is put back with the Defaults button.
 */
using System;
using System.Linq;
using AndroidStandIn;
using Xamarin.Forms;
using Xunit;

namespace DebateTimer.Tests
{
    [Collection("app")]
    public class SpeechAndHelpTests
    {
        /// <summary>
        /// Every speech test opens the page from the main page and then picks the event, which sets
        /// both timers.
        /// </summary>
        static Screen OpenSpeech(string myEvent)
        {
            Screen screen = TheApp.Open<Page_Speech>("button_Speech");
            screen.Pick("picker_SpeechPicker", myEvent);
            return screen;
        }

        [Fact]
        public void Speech_page_sets_both_timers_from_the_chosen_event()
        {
            Screen screen = OpenSpeech("Poetry");
            Picker picker = TheApp.Find<Picker>("picker_SpeechPicker");
            // The picker lists 14 events in alphabetical order.
            Assert.Equal(14, picker.Items.Count);
            Assert.Equal(picker.Items.OrderBy(x => x).ToList(), picker.Items);
            Assert.Equal("Speech (Poetry)", screen.TopPage.Title);
            // Poetry has a 7-minute speech and no prep time, and the chosen event is stored as
            // Speech_LastSelectedSpeech.
            Assert.StartsWith("Speech | [ 07:00 ]", screen.State("button_Speech"));
            Assert.StartsWith("Prep Time | Not Used", screen.State("button_Prep"));
            Assert.Equal(eSpeechType.Poetry, CSettings.Settings.Speech_LastSelectedSpeech);

            screen.Pick("picker_SpeechPicker", "Commentary");
            Assert.StartsWith("Prep Time | [ 20:00 ]", screen.State("button_Prep"));
            screen.Tap("button_Speech");
            Assert.Equal(eCTimerState.Running, TheApp.Timer("button_Speech").State);
            screen.Back();
            // The main page label starts with the event name, followed by the speech timer.
            Assert.True(TheApp.WaitFor(() => screen.State("label_TimerSpeech").StartsWith("Commentary | Speech | [ 0"), 3));
            screen = TheApp.Open<Page_Speech>("button_Speech");
            // Reopening the page shows the last chosen event.
            Assert.Equal("Commentary", screen.State("picker_SpeechPicker"));
            screen.Tap("button_Reset");
            screen.Answer("Yes");
            Assert.Equal(eCTimerState.NotStarted, TheApp.Timer("button_Speech").State);
        }

        [Fact]
        public void Hand_signals_follow_the_speech_alarms_and_hide_when_switched_off()
        {
            Screen screen = OpenSpeech("Impromptu");
            screen.Tap("button_Settings");
            // A 17-second speech brings the hand-signal alarms within seconds. The image appears
            // within 5 seconds and is cleared within 7 seconds after that.
            TheApp.PickDuration("durationpicker_Speech", 0, 17);
            screen.Back();
            try
            {
                screen.Tap("button_Speech");
                Assert.True(TheApp.WaitFor(() => screen.State("image_HandGestures") == "image handGesture-Quarter-Alternate.png", 5));
                Assert.True(TheApp.WaitFor(() => screen.State("image_HandGestures") == "image (none)", 7));

                screen.Tap("button_Settings");
                // Turning hand signals off hides the image view.
                screen.Tap("switch_ShowHandSignals");
                screen.Back();
                Assert.Contains("image_HandGestures: image (none) [hidden]", screen.Describe());
            }
            finally
            {
                screen.Tap("button_Settings");
                screen.Tap("button_Defaults");
                screen.Answer("Reset");
                screen.Back();
            }
            // After Defaults, the speech is back to 7:00 and hand signals are visible again.
            Assert.StartsWith("Speech | [ 07:00 ]", screen.State("button_Speech"));
            Assert.True(CSettings.Settings.Speech_IsHandSignalVisible);
        }

        [Fact]
        public void Speech_settings_keep_each_events_edits_and_save_on_back_only()
        {
            Screen screen = OpenSpeech("Prose");
            screen.Tap("button_Settings");
            // The settings picker starts on the event chosen on the page.
            Assert.Equal("Prose", screen.State("picker_speechType"));
            screen.Tap("switch_IsAudioAlertsMuted");
            screen.Pick("picker_speechType", "Declamation");
            screen.Tap("X");
            Assert.False(CSettings.Settings.Speech_IsAudioAlertsMuted);
            Assert.Equal(eSpeechType.Prose, CSettings.Settings.Speech_LastSelectedSpeech);

            // In one visit, the durations for two events are kept apart, and Back saves both of
            // them.
            screen.Tap("button_Settings");
            TheApp.PickDuration("durationpicker_Speech", 6, 0);
            screen.Pick("picker_speechType", "Declamation");
            TheApp.PickDuration("durationpicker_Speech", 9, 0);
            screen.Back();
            Assert.Equal(TimeSpan.FromMinutes(6), CSettings.Settings.Speech_Prose);
            Assert.Equal(TimeSpan.FromMinutes(9), CSettings.Settings.Speech_Declamation);
            // The page's timer shows Prose's 6 minutes because Prose is still the chosen event
            // there.
            Assert.StartsWith("Speech | [ 06:00 ]", screen.State("button_Speech"));
            screen.Tap("button_Settings");
            // Switching the picker shows each event's own saved duration.
            screen.Pick("picker_speechType", "Declamation");
            Assert.Equal("9 min 0 sec", screen.State("durationpicker_Speech"));
            screen.Pick("picker_speechType", "Prose");
            Assert.Equal("6 min 0 sec", screen.State("durationpicker_Speech"));
            screen.Back();
            // A fresh process shows the saved 9 minutes for Declamation, so the value was stored.
            Assert.Contains("durationpicker_Speech: 9 min 0 sec", DebatePageTests.Restart("tap button_Speech", "tap button_Settings", "pick picker_speechType Declamation", "show"));

            screen.Tap("button_Settings");
            screen.Tap("button_Defaults");
            screen.Answer("Reset");
            screen.Pick("picker_speechType", "Declamation");
            // Defaults gives each event back its own default: 10 minutes for Declamation and 7 for
            // Prose.
            Assert.Equal("10 min 0 sec", screen.State("durationpicker_Speech"));
            screen.Back();
            Assert.Equal(TimeSpan.FromMinutes(7), CSettings.Settings.Speech_Prose);
        }

        [Fact]
        public void Help_shows_the_help_file_with_the_app_name_and_version_and_hands_outside_links_on()
        {
            Screen screen = TheApp.Open<Page_Help>("button_Info");
            Assert.Equal("Help", screen.TopPage.Title);
            string html = screen.State("webview_Help");
            // The help HTML has the app name filled in and no placeholder text.
            Assert.Contains("<h2>Speech &amp; Debate Timer</h2>", html);
            Assert.DoesNotContain("APP NAME", html);
            Assert.DoesNotContain("DEMO WARNING", html);
            Assert.Equal("v1.2.3.0 ", screen.State("label_Version"));

            screen.Navigate("webview_Help", "myapp://height/480");
            Assert.Equal(480, TheApp.Find<WebView>("webview_Help").HeightRequest);
            // Later navigations, including one to an outside site, leave the view showing the help
            // HTML at height 480.
            screen.Navigate("webview_Help", "myapp://loadingcomplete");
            screen.Navigate("webview_Help", "https://www.speechanddebate.org/about/");
            Assert.StartsWith("[height 480] html ", screen.State("webview_Help"));
        }

        [Fact]
        public void Information_pages_load_their_address_with_a_spinner_and_are_reused()
        {
            Screen screen = TheApp.Open<Page_Questions>("button_Questions");
            Page judging = screen.TopPage;
            Assert.Equal("Judging Resources", judging.Title);
            Assert.Equal("url https://www.speechanddebate.org/judge-training/", screen.State("webview_Questions"));
            // The spinner runs while the address loads and stops within 3 seconds.
            Assert.Equal("running", screen.State("activity_Loading"));
            Assert.True(TheApp.WaitFor(() => screen.State("activity_Loading") == "stopped", 3));

            // The same page type, opened by another button, shows a different title and address.
            screen = TheApp.Open<Page_Questions>("button_EventInfo");
            Assert.Equal("Event Information", screen.TopPage.Title);
            Assert.Equal("url https://www.speechanddebate.org/competition-events/", screen.State("webview_Questions"));
            // Opening the Judging Resources button again gives back the same page object.
            screen = TheApp.Open<Page_Questions>("button_Questions");
            Assert.Same(judging, screen.TopPage);
        }
    }
}
