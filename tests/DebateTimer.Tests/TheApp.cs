using System;
using System.IO;
using AndroidStandIn;
using Xamarin.Forms;
using Xunit;

// The launched app's timers run in real time: other tests running beside them would slow them down.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DebateTimer.Tests
{
    /// <summary>Tests that drive the launched app share it and run one at a time.</summary>
    [CollectionDefinition("app", DisableParallelization = true)]
    public class AppCollection { }

    /// <summary>The app, launched once for the test run the way the launcher starts it, with its own data folder.</summary>
    public static class TheApp
    {
        public static Screen Screen
        {
            get
            {
                if (Launcher.Activity == null)
                    Environment.SetEnvironmentVariable("STANDIN_DATA_DIR", Path.Combine(Path.GetTempPath(), "debatetimer-tests-" + Guid.NewGuid()));
                return Launcher.Launch();
            }
        }

        /// <summary>Presses back until the main page is on top again.</summary>
        public static Screen AtHome()
        {
            Screen screen = Screen;
            for (int i = 0; i < 5 && !(screen.TopPage is Page_Main); i++)
            {
                if (screen.Alert != null) screen.Answer(screen.Alert.Cancel);
                screen.Back();
            }
            return screen;
        }

        public static T Find<T>(string myName) { return (T)Screen.Find(myName); }

        /// <summary>From the main page, taps the button and waits for its page to come on top.</summary>
        public static Screen Open<TPage>(string myButton) where TPage : Page
        {
            Screen screen = AtHome();
            screen.Tap(myButton);
            Assert.True(WaitFor(() => screen.TopPage is TPage, 3), myButton + " did not open " + typeof(TPage).Name);
            return screen;
        }

        public static CTimer Timer(string myButtonName) { return Find<CDebateTimerButton>(myButtonName).Timer; }

        /// <summary>Lets time pass until the condition holds (at most the given seconds).</summary>
        public static bool WaitFor(Func<bool> myCondition, double mySeconds)
        {
            for (double waited = 0; waited < mySeconds; waited += 0.25)
            {
                if (myCondition()) return true;
                Screen.Wait(0.25);
            }
            return myCondition();
        }

        /// <summary>Device lines printed since the given count.</summary>
        public static string[] DeviceSince(int myCount) { return Screen.DeviceLog[myCount..]; }

        /// <summary>Sets a duration picker through the duration picker page.</summary>
        public static void PickDuration(string myPicker, int myMinutes, int mySeconds)
        {
            Screen.Tap(myPicker);
            Screen.Pick("listview_Min", myMinutes + " min");
            Screen.Pick("listview_Sec", mySeconds + " sec");
            Screen.Tap("button_Ok");
        }
    }
}
