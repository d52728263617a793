/*
 * Checks that the app starts on Page_Main inside a NavigationPage and keeps the activity window's
 * screen on. It also checks that a second App instance gets the same page object, and that a
 * failure inside CGlobalAppResources.RunOnUIThread comes back through the returned task.
 */
using System;
using System.Threading.Tasks;
using Android.Views;
using AndroidStandIn;
using Xamarin.Forms;
using Xunit;

namespace DebateTimer.Tests
{
    [Collection("app")]
    public class LaunchTests
    {
        [Fact]
        public void Launch_shows_the_main_page_in_a_navigation_page_and_keeps_the_screen_on()
        {
            Screen screen = TheApp.AtHome();

            Assert.IsType<NavigationPage>(Application.Current.MainPage);
            Assert.IsType<Page_Main>(screen.TopPage);
            Assert.Equal("Speech & Debate Timer", screen.State("label_Title"));
            Assert.True(Launcher.Activity.Window.Flags.HasFlag(WindowManagerFlags.KeepScreenOn));
        }

        [Fact]
        public void An_app_created_again_shows_the_same_navigation_page()
        {
            Screen screen = TheApp.AtHome();
            Application first = Application.Current;
            Page shown = first.MainPage;
            Page restored = Looper.Main.Invoke(() =>
            {
                // A second App is created and started on the main looper, so it sees the same page
                // object.
                var again = new App();
                again.SendStart();
                // Give the page back to the app that the screen shows.
                Application.Current = first;
                // Setting a throwaway page and then the shown one makes the first app take the
                // page back as its main page.
                first.MainPage = new ContentPage();
                first.MainPage = shown;
                return again.MainPage;
            });
            // Lets the main looper finish the queued work from the swap before the asserts.
            Looper.Main.Settle();
            Assert.Same(shown, restored);
            Assert.IsType<Page_Main>(screen.TopPage);
        }

        [Fact]
        public async Task A_function_run_for_the_ui_thread_hands_its_failure_to_the_caller()
        {
            TheApp.AtHome();
            Task<object> task = CGlobalAppResources.RunOnUIThread(myObject => throw new InvalidOperationException("no animation"), null);
            // WaitAsync makes a task that never completes fail after 3 seconds instead of hanging
            // the run.
            await Assert.ThrowsAsync<InvalidOperationException>(() => task.WaitAsync(TimeSpan.FromSeconds(3)));
        }
    }
}
