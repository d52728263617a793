/*
 * The launcher activity switches from the splash theme to the main theme, then initializes
 * Xamarin.Forms. It stores itself in static fields that the platform services read, wires up the
 * sound service, and finally loads the shared App.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DebateTimer.Droid
{
    [Activity(Label = "DebateTimer", Icon = "@drawable/icon", Theme = "@style/MainTheme.SplashScreen", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, LaunchMode = LaunchMode.SingleTop)]
    public class MainActivity : FormsAppCompatActivity
    {
        public static Activity Main_Activity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The activity starts with the splash theme from its attribute. Switching to MainTheme
            // here, before base.OnCreate, replaces the splash screen.
            RequestWindowFeature(Android.Views.WindowFeatures.ActionBar);
            SetTheme(Resource.Style.MainTheme);

            App app = null;

            // These layouts must be set before base.OnCreate so the Forms activity can inflate
            // them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);
            Forms.Init(this, savedInstanceState);

            app = new App();
            // This is set before LoadApplication so that CBaseUrl, KeepScreenOn and the other
            // services can reach the activity while the app starts.
            MainActivity.Main_Activity = this;
            CGlobalAppResources.MainActivity = this;

            // DependencyService finds CSound through its assembly attribute, which only works
            // after Forms.Init has run.
            app.Sound = DependencyService.Get<ISound>();
            app.Sound.Init(this);

            App.IsDemo = false;

            LoadApplication(app);
        }
    }
}
