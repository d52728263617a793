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
    }
}
