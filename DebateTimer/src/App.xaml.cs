using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DebateTimer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        // NAVIGATION REFERENCE
        public static INavigation Navigation;

        // GLOBAL FEEDBACK ACROSS APP
        public static CAlarmFeedback AlarmFeedback;
        public ISound Sound { get; set; }

        // DEMO MODE, TIMERS HAVE TIME LIMITS
        public static bool IsDemo { get; set; }

        public App()
        {
            // LOADS THE SHARED XAML STYLES AND COLOURS BEFORE ANY PAGE IS BUILT.
            InitializeComponent();

            // INITIALIZE INTO INITIAL APP STATE
            _Init();
        }

        #region INITIALIZATION
        // INITIALIZATION ROUTINE
        private void _Init ()
        { // CHECK ALARM FEEDBACK
            // STATIC FIELD, SO THE GUARD KEEPS ONE INSTANCE ACROSS REPEATED APP CONSTRUCTION.
            if (AlarmFeedback == null) AlarmFeedback = new CAlarmFeedback();
        }
        #endregion

        #region APP TIMER LIMITS
        // GET THE DURATION OF SETTING MAX 
        public static TimeSpan MaxTimerDuration
        { // DEFAULT TO GENERIC DURATION INSTALLED
            get
            {
                TimeSpan myDuration = Constants._DEFAULT_APPLICATION_TIMER_MAX_VALUE;

                //  DEMO IS CAPPED ON TIME SPAN
                if (IsDemo) myDuration = Constants._DEFAULT_APPLICATION_DEMO_TIMER_MAX_VALUE;

                return myDuration;
            }
        }

        // CHECK A TIMER TO KEEP IT WITHIN MIN/MAX VALUES
        public static TimeSpan EnsureTimerDurationWithinLimits (TimeSpan myDuration)
        { // COMPARE THE TIMER AGAINST THE CURRENT DEFAULT TIMER SETTING
            // INPUT INSIDE THE RANGE IS RETURNED UNCHANGED.
            TimeSpan myAdjustedTimer = myDuration;
            // READ ON EVERY CALL, SO A CHANGE TO ISDEMO APPLIES TO THE NEXT CHECK. E.G. WITH A
            // 10:00 CAP, 12:30 BECOMES 10:00 AND -0:05 BECOMES 0:00.
            TimeSpan myMaxValue = MaxTimerDuration;

            // CHECK TIMER TO ENSURE IT IS WITHIN A MAXIMUM VALUE
            if (myDuration.CompareTo(myMaxValue) > 0) myAdjustedTimer = myMaxValue;

            // CAP TO ZERO
            if (myDuration.TotalSeconds < 0) myAdjustedTimer = new TimeSpan(0, 0, 0);

            // RETURN TIMER ADJUSTED
            return myAdjustedTimer;
        }
        #endregion
        
        #region APPLICATION STATE 

        // LOADING APPLICATION HERE
        protected override void OnStart()
        {
            // STATIC NAVIGATION NOT YET LOADED, INITIALIZE LOAD APPLICATION FROM RESOURCES
            if (Navigation == null)
            { // GET THE MAIN PAGE INSTANCED
                Page_Main pageMain = new Page_Main();

                // INITIALIZE INTO NAVIGATION
                NavigationPage navMain = new NavigationPage(pageMain);

                // SET THE NAVIGATION REFERENCE
                App.Navigation = navMain.Navigation;

                // UPDATE ROOT APP RESOURCES
                MainPage = navMain;

                // CONFIGURE GLOBAL RESOURCES (ACCESSIBLE BY ALL PAGES)
                CGlobalAppResources.NavigationRoot = Navigation;
                // MUST BE SET WITH NAVIGATION, SINCE A LATER ONSTART RESTORES THIS NAVIGATION PAGE
                // ONCE NAVIGATION IS NON-NULL.
                CGlobalAppResources.MainPage = navMain;
            }
            // RELOAD PREVIOUSLY LOADED ROOT APPLICATION
            else
            { // UPDATE ROOT APP RESOURCES
                // STATIC NAVIGATION OUTLIVES THIS APP INSTANCE, SO REUSE THE STORED PAGE INSTEAD
                // OF REBUILDING THE STACK.
                MainPage = CGlobalAppResources.MainPage;
            }

            // KEEP SCREEN ON AS SOON AS APPLICATION LOADS
            DependencyService.Get<IAlarmFeedback>().KeepScreenOn();
        }

        // SLEEPING APPLICATION HERE
        protected override void OnSleep()
        {
        }

        // RESUMING APPLICATION HERE
        protected override void OnResume()
        {
        }
        #endregion
    }
}
