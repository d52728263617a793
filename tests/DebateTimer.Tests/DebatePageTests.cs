/*
 * Drives the Public Forum and Lincoln-Douglas pages through the Screen helper by tapping, holding,
 * typing and picking on named controls, then checks the state strings that Screen.State renders
 * and the CTimer objects behind the buttons. Alarms are checked against the device log: a test
 * notes Screen.DeviceLog.Length first and reads only the later entries through TheApp.DeviceSince.
 * Tests in the "app" collection are not run in parallel by xUnit, but they share the static
 * CSettings.Settings and the opened pages. So each test puts back any setting it changes and
 * resets the timers it started, often with a final Hold. Restart runs the app in a second process
 * to check that saved settings persist.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AndroidStandIn;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace DebateTimer.Tests
{
    [Collection("app")]
    public class DebatePageTests
    {
        /// <summary>
        /// Each test reaches the page the same way, by the main page's button; the type argument is
        /// the page type expected on top.
        /// </summary>
        static Screen OpenPublicForum()
        {
            return TheApp.Open<Page_PublicForum>("button_PublicForum");
        }

        [Fact]
        public void Public_forum_timers_start_pause_resume_and_reset()
        {
            Screen screen = OpenPublicForum();
            // The page tree is walked inside Looper.Main.Invoke so the elements are read on the
            // main looper; 13 of the page's CDebateTimerButton controls have a timer attached.
            Assert.Equal(13, Looper.Main.Invoke(() => ((IElementController)screen.TopPage).Descendants().OfType<CDebateTimerButton>().Count(x => x.Timer != null)));
            // Holding both buttons first resets their timers to NotStarted, so the checks below do
            // not depend on what earlier tests left running.
            screen.Hold("button_Constructive1_Left", 1);
            screen.Hold("button_Constructive1_Right", 1);
            // A button's state reads "name | [ mm:ss ] ...", so a 4-minute speech that has not
            // started shows 04:00.
            Assert.StartsWith("Affirmative (1AC) | [ 04:00 ]", screen.State("button_Constructive1_Left"));
            Assert.StartsWith("Crossfire (CX) | [ 03:00 ]", screen.State("button_Constructive1_Center"));
            CTimer left = TheApp.Timer("button_Constructive1_Left"), right = TheApp.Timer("button_Constructive1_Right");

            screen.Tap("button_Constructive1_Left");
            // Waits up to 3 seconds for the display to leave 04:00 and show 03:5x, which proves
            // the timer is counting down.
            Assert.True(TheApp.WaitFor(() => screen.State("button_Constructive1_Left").Contains("[ 03:5"), 3));
            // Starting the right timer pauses the left one, so only one timer on the page runs at
            // a time.
            screen.Tap("button_Constructive1_Right");
            Assert.Equal(eCTimerState.Paused, left.State);
            Assert.Equal(eCTimerState.Running, right.State);
            // Tapping a running timer pauses it, and the next tap resumes it.
            screen.Tap("button_Constructive1_Right");
            Assert.Equal(eCTimerState.Paused, right.State);
            screen.Tap("button_Constructive1_Right");
            Assert.Equal(eCTimerState.Running, right.State);

            // A long press resets the timer to NotStarted while
            // PublicForum_IsTimerResetByLongClick is true.
            screen.Hold("button_Constructive1_Right", 1);
            Assert.Equal(eCTimerState.NotStarted, right.State);
            // With the flag off, the same hold leaves the timer running. The finally block turns
            // the flag back on so that later tests and the reset hold below still work.
            CSettings.Settings.PublicForum_IsTimerResetByLongClick = false;
            try
            {
                screen.Hold("button_Constructive1_Left", 1);
                Assert.Equal(eCTimerState.Running, left.State);
            }
            finally { CSettings.Settings.PublicForum_IsTimerResetByLongClick = true; }
            screen.Hold("button_Constructive1_Left", 1);
        }

        [Fact]
        public void Alarms_ring_and_buzz_and_muting_silences_only_the_ring()
        {
            Screen screen = OpenPublicForum();
            screen.Tap("button_Settings");
            // A 12-second prep time puts the "10 seconds remain" alarm about 2 seconds after the
            // start and the zero alarm about 12 seconds after it, so the test finishes quickly.
            TheApp.PickDuration("durationpicker_PrepTime", 0, 12);
            screen.Back();
            Assert.StartsWith("Team 1 | [ 00:12 ]", screen.State("button_Prep_Left"));

            // Marks the current end of the device log, so DeviceSince(log) returns only what this
            // run writes.
            int log = Screen.DeviceLog.Length;
            screen.Tap("button_Prep_Left");
            // At 10 seconds left, the button shows the alarm text, the notification ringtone plays
            // and the device vibrates for 500 ms.
            Assert.True(TheApp.WaitFor(() => screen.State("button_Prep_Left").Contains("10 seconds remain"), 5));
            Assert.True(TheApp.WaitFor(() => TheApp.DeviceSince(log).Contains("ringtone Notification play"), 2));
            Assert.Contains("vibrate 500 ms", TheApp.DeviceSince(log));
            // At zero, the button shows "Done" and the log gets three 200 ms vibrations and the
            // alarm ringtone.
            Assert.True(TheApp.WaitFor(() => screen.State("button_Prep_Left").Contains("Done"), 12));
            Assert.True(TheApp.WaitFor(() => TheApp.DeviceSince(log).Count(x => x == "vibrate 200 ms") == 3, 2));
            Assert.Contains("ringtone Alarm play", TheApp.DeviceSince(log));
            // The timer keeps counting past zero into negative time, shown as -00:0x, and the
            // button's border turns red.
            Assert.True(TheApp.WaitFor(() => screen.State("button_Prep_Left").Contains("[ -00:0"), 2));
            Assert.EndsWith("[border Red]", screen.State("button_Prep_Left"));

            screen.Tap("image_AudioMute");
            Assert.Equal("image audioMute.png", screen.State("image_AudioMute"));
            try
            {
                // Resets the prep timer and marks the log again, so the muted run is checked on
                // its own.
                screen.Hold("button_Prep_Left", 1);
                log = Screen.DeviceLog.Length;
                screen.Tap("button_Prep_Left");
                // While muted, the 500 ms vibration still comes. The extra second gives any
                // ringtone time to reach the log, and none does.
                Assert.True(TheApp.WaitFor(() => TheApp.DeviceSince(log).Contains("vibrate 500 ms"), 5));
                screen.Wait(1);
                Assert.DoesNotContain(TheApp.DeviceSince(log), x => x.StartsWith("ringtone"));
            }
            finally { screen.Tap("image_AudioMute"); }
            screen.Hold("button_Prep_Left", 1);
        }

        [Fact]
        public void Position_switch_swaps_team_timers_and_order_switch_flips_the_speaking_order()
        {
            Screen screen = OpenPublicForum();
            CTimer affirmative = TheApp.Timer("button_Constructive2_Left");
            // Starts the affirmative timer so the test can show that swapping sides keeps it
            // running.
            screen.Tap("button_Constructive2_Left");

            // The position switch moves the same CTimer object to the right-hand button and
            // relabels both sides; it does not swap the durations.
            screen.Tap("switch_Position");
            Assert.Same(affirmative, TheApp.Timer("button_Constructive2_Right"));
            Assert.StartsWith("Affirmative (2AC)", screen.State("button_Constructive2_Right"));
            Assert.StartsWith("Negative (2NC)", screen.State("button_Constructive2_Left"));
            Assert.Equal(eCTimerState.Running, affirmative.State);
            Assert.Equal("First to speak |  | Arguing Negative", screen.State("label_PositionTeam1"));

            // The order switch changes only the "First/Second to speak" part of both team labels.
            screen.Tap("switch_Order");
            Assert.Equal("Second to speak |  | Arguing Negative", screen.State("label_PositionTeam1"));
            Assert.Equal("First to speak |  | Arguing Affirmative", screen.State("label_PositionTeam2"));

            // Flipping both switches again puts the timer back on the left, and the hold resets it
            // for later tests.
            screen.Tap("switch_Position");
            screen.Tap("switch_Order");
            Assert.Same(affirmative, TheApp.Timer("button_Constructive2_Left"));
            screen.Hold("button_Constructive2_Left", 1);
        }

        [Fact]
        public void Coin_flip_shows_the_best_of_N_result()
        {
            Screen screen = OpenPublicForum();
            screen.Tap("button_CoinFlip");
            // The alert is kept before "Done" dismisses it, so its title and message can still be
            // read.
            AlertArguments alert = screen.Alert;
            screen.Answer("Done");

            Match result = Regex.Match(alert.Title, "^Coin flip result: (Heads|Tails)$");
            Assert.True(result.Success, alert.Title);
            int count = CSettings.Settings.PublicForum_CoinFlipCount;
            Assert.Contains($"(best of {count})", alert.Message);
            // Each flip is listed as "n) Heads" or "n) Tails", one per flip, for
            // PublicForum_CoinFlipCount flips.
            string[] flips = Regex.Matches(alert.Message, @"\d+\) (Heads|Tails)").Select(x => x.Groups[1].Value).ToArray();
            Assert.Equal(count, flips.Length);
            // Heads wins only with a strict majority. For example, with 7 flips, 4 heads gives 8 >
            // 7 and so Heads, while 3 heads gives 6 and so Tails.
            Assert.Equal(result.Groups[1].Value, flips.Count(x => x == "Heads") * 2 > count ? "Heads" : "Tails");
        }

        [Fact]
        public void Reset_all_asks_and_resets_every_timer_and_both_switches_only_on_yes()
        {
            Screen screen = OpenPublicForum();
            CTimer rebuttal = TheApp.Timer("button_Rebuttal_Left");
            // A running timer and a flipped order switch give the reset something to undo.
            screen.Tap("button_Rebuttal_Left");
            screen.Tap("switch_Order");

            screen.Tap("button_Reset");
            Assert.Equal("Do you want to reset all timers?", screen.Alert.Message);
            // Answering "no" changes nothing, and the timer keeps running.
            screen.Answer("no");
            Assert.Equal(eCTimerState.Running, rebuttal.State);

            screen.Tap("button_Reset");
            // "yes" resets every timer to NotStarted and turns both switches off.
            screen.Answer("yes");
            Assert.Equal(eCTimerState.NotStarted, rebuttal.State);
            Assert.Equal("off", screen.State("switch_Order"));
            Assert.Equal("off", screen.State("switch_Position"));
        }

        [Fact]
        public void Public_forum_settings_edit_cancel_revert_and_save()
        {
            Screen screen = OpenPublicForum();
            CTimer finalFocus = TheApp.Timer("button_FinalFocus_Left"), constructive = TheApp.Timer("button_Constructive1_Left");
            // Starts a timer whose duration the test will not change, so it can check later that
            // saving leaves that timer running.
            screen.Tap("button_Constructive1_Left");
            screen.Tap("button_Settings");
            Assert.Equal("2 min 0 sec", screen.State("durationpicker_FinalFocusSpeech"));

            screen.Tap("durationpicker_FinalFocusSpeech");
            Assert.Equal("selected 2 min", screen.State("listview_Min"));
            int log = Screen.DeviceLog.Length;
            // Each row scrolled in the minutes list writes one "click" to the device log, so two
            // rows give two clicks.
            screen.Scroll("listview_Min", 2);
            Assert.Equal(new[] { "click", "click" }, TheApp.DeviceSince(log));
            screen.Pick("listview_Min", "5 min");
            // Cancel throws away the 5-minute pick, and the field still shows 2 min 0 sec.
            screen.Tap("button_Cancel");
            Assert.Equal("2 min 0 sec", screen.State("durationpicker_FinalFocusSpeech"));

            screen.Type("entry_CoinFlipCount", "3");
            // Defaults asks for confirmation first. After "Reset", the coin flip count goes back
            // to 7 before anything is saved.
            screen.Tap("button_Defaults");
            screen.Answer("Reset");
            Assert.Equal("7", screen.State("entry_CoinFlipCount"));

            screen.Type("entry_CoinFlipCount", "5");
            screen.Tap("X");
            Assert.Equal(7, CSettings.Settings.PublicForum_CoinFlipCount);

            screen.Tap("button_Settings");
            screen.Type("entry_CoinFlipCount", "5");
            screen.Tap("switch_IsTeamConfigShown");
            TheApp.PickDuration("durationpicker_FinalFocusSpeech", 1, 30);
            // Back saves the edits: Final Focus becomes 90 seconds, the running Constructive timer
            // is not touched, and the team configuration layout is hidden.
            screen.Back();
            Assert.Equal(TimeSpan.FromSeconds(90), finalFocus.Duration);
            Assert.Equal(eCTimerState.Running, constructive.State);
            Assert.Contains("[hidden]", screen.Describe().Split('\n').Single(x => x.Contains("layout_TeamConfig")));

            // A new process on the same data folder opens the settings page and prints it with
            // "show", which proves the values were written to storage.
            string restarted = Restart("tap button_PublicForum", "tap button_Settings", "show");
            Assert.Contains("entry_CoinFlipCount: 5", restarted);
            Assert.Contains("durationpicker_FinalFocusSpeech: 1 min 30 sec", restarted);

            // Puts the defaults back for later tests. Final Focus returns to 2 minutes, and the
            // hold resets the Constructive timer.
            screen.Tap("button_Settings");
            screen.Tap("button_Defaults");
            screen.Answer("Reset");
            screen.Back();
            Assert.Equal(TimeSpan.FromMinutes(2), finalFocus.Duration);
            screen.Hold("button_Constructive1_Left", 1);
        }

        /// <summary>Starts the app again in its own process on the same data folder and types the commands.</summary>
        internal static string Restart(params string[] myCommands)
        {
            // Runs DebateTimer.Droid.dll from the test's output folder with dotnet, with both
            // standard input and standard output redirected.
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "DebateTimer.Droid.dll"))
            { RedirectStandardInput = true, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                // The child gets the commands one per line.
                process.StandardInput.Write(string.Join("\n", myCommands) + "\n");
                // Closing standard input ends the child's input after the last command.
                process.StandardInput.Close();
                // Output is read to the end before WaitForExit. Waiting first could block if the
                // child filled the output pipe.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void Lincoln_douglas_timers_and_its_own_settings()
        {
            Screen screen = TheApp.Open<Page_LincolnDouglas>("button_LincolnDouglas");
            // The Lincoln-Douglas page has 9 timer buttons with a timer attached.
            Assert.Equal(9, Looper.Main.Invoke(() => ((IElementController)screen.TopPage).Descendants().OfType<CDebateTimerButton>().Count(x => x.Timer != null)));
            CTimer ac = TheApp.Timer("button_ConstructiveAff_Left"), nr = TheApp.Timer("button_Rebuttal_Right");
            screen.Tap("button_ConstructiveAff_Left");
            // The same rule as Public Forum applies here: starting another timer pauses the
            // running one.
            screen.Tap("button_Rebuttal_Right");
            Assert.Equal(eCTimerState.Paused, ac.State);
            screen.Hold("button_Rebuttal_Right", 1);
            Assert.Equal(eCTimerState.NotStarted, nr.State);

            // Turning Public Forum's mute on shows that this page has its own flag, because its
            // switch still reads off.
            CSettings.Settings.PublicForum_IsAudioAlertsMuted = true;
            try
            {
                screen.Tap("button_Settings");
                Assert.Equal("off", screen.State("switch_IsAudioAlertsMuted"));
                Assert.Equal("6 min 0 sec", screen.State("durationpicker_AC"));
                TheApp.PickDuration("durationpicker_AC", 5, 0);
                screen.Tap("switch_IsAudioAlertsMuted");
                screen.Back();
                Assert.Equal(TimeSpan.FromMinutes(5), ac.Duration);
                Assert.Equal(eCTimerState.NotStarted, ac.State);
                // Only the Lincoln-Douglas flag was toggled, and the Public Forum flag is still
                // the true set above.
                Assert.True(CSettings.Settings.LincolnDouglas_IsAudioAlertsMuted);
                Assert.True(CSettings.Settings.PublicForum_IsAudioAlertsMuted);
                Assert.Equal("image audioMute.png", screen.State("image_AudioMute"));
            }
            finally
            {
                // The cleanup turns off Public Forum's mute, unmutes this page with its icon and
                // restores this page's defaults.
                CSettings.Settings.PublicForum_IsAudioAlertsMuted = false;
                screen.Tap("image_AudioMute");
                screen.Tap("button_Settings");
                screen.Tap("button_Defaults");
                screen.Answer("Reset");
                screen.Back();
            }
        }

        [Fact]
        public void Main_page_label_shows_the_last_touched_timer()
        {
            Screen screen = OpenPublicForum();
            screen.Tap("button_Constructive1_Left");
            screen.Back();
            // After going back, the main page label shows the last timer touched as "section |
            // name | [ time ]" in black. The 03:5\d pattern allows for the seconds that have
            // passed.
            Assert.True(TheApp.WaitFor(() => Regex.IsMatch(screen.State("label_TimerPublicForm"), @"^1st Constructive \| Affirmative \(1AC\) \| \[ 03:5\d \] \|  \[colour Black\]$"), 3));
            // Reopens the page only to reset the timer that was started.
            screen = TheApp.Open<Page_PublicForum>("button_PublicForum");
            screen.Hold("button_Constructive1_Left", 1);
        }

        [Fact]
        public void Names_that_do_not_fit_their_button_show_the_nickname()
        {
            Screen screen = OpenPublicForum();
            // Names too long for their button are shown by a short nickname with the speech code
            // in parentheses.
            Assert.StartsWith("Crossfire (CX) |", screen.State("button_Rebuttal_Center"));
            Assert.StartsWith("Affirmative (1AR) |", screen.State("button_Rebuttal_Left"));
            screen = TheApp.Open<Page_LincolnDouglas>("button_LincolnDouglas");
            Assert.StartsWith("2 Aff (2AR) |", screen.State("button_Rebuttal_Center"));
            Assert.StartsWith("Cross (CX) |", screen.State("button_ConstructiveAff_Right"));
        }
    }
}
