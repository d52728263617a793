/*
 * Provides a Xamarin.Forms button that times each press and reports it through ButtonClick as a
 * Short, Long or VeryLong click. Pressed records the press time and Released compares the elapsed
 * time with two thresholds before raising the event. The button also carries bindable fill
 * settings, an associated CTimer, and its own BackgroundColor that is kept apart from the base
 * Button's. Play, pause and stop images are loaded once and shared by every instance.
 */
using System;
using System.IO;

using Xamarin.Forms;

[assembly: ExportFont ("debatetimer.ttf", Alias = "debatetimer.ttf")]
namespace DebateTimer
{
    public class CDebateTimerButton : Button
    {
        // properties of the object
        public CTimer Timer
        {
            get;set;
        }
        
        /// <summary>
        /// Hides Button.BackgroundColor, so the value set here is stored in this class's own
        /// BackgroundColorProperty, not in the base property.
        /// </summary>
        public new Color BackgroundColor
        {
            get
            {
                return (Color)GetValue(BackgroundColorProperty);
            }
            set
            {
                SetValue(BackgroundColorProperty, value);
            }
        }

        public float FillPercent
        {
            get
            {
                return (float)GetValue(FillPercentProperty);
            }
            set
            {
                // Out-of-range values are ignored silently, so setting 1.2 keeps the previous
                // fill.
                if (value >= 0.0f && value <= 1.0f)
                {
                    SetValue(FillPercentProperty, value);
                }
            }
        }

        public Color FillPercentColor
        {
            get
            {
                return (Color)GetValue(FillPercentColorProperty);
            }
            set
            {
                SetValue(FillPercentColorProperty, value);
            }
        }

        // custom events to return
        public delegate void ButtonClickedEvent(CDebateTimerButton sender, eCDebateTimerButtonClickType myClickType);
        public event ButtonClickedEvent ButtonClick;

        // private menmber vars
        private DateTime m_dateLastPress;
        /// <summary>
        /// Releases under 750 ms count as Short, under 1500 ms as Long, and anything else as
        /// VeryLong.
        /// </summary>
        private readonly TimeSpan _DEFAULT_BUTTON_CLICK_DURATION_LONG = new TimeSpan(0, 0, 0, 0, 750);
        private readonly TimeSpan _DEFAULT_BUTTON_CLICK_DURATION_VERYLONG = new TimeSpan(0, 0, 0, 0, 1500);
        public static readonly BindableProperty FillPercentProperty = BindableProperty.Create(
                 propertyName: "FillPercent",
                 returnType: typeof(float),
                 declaringType: typeof(CDebateTimerButton),
                 defaultValue: 0.0f);

        /// <summary>
        /// This registers a separate property under the same name, with Transparent as its default,
        /// rather than reusing Button's.
        /// </summary>
        public static new readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(
                 propertyName: "BackgroundColor",
                 returnType: typeof(Color),
                 declaringType: typeof(CDebateTimerButton),
                 defaultValue: Color.Transparent);

        public static readonly BindableProperty FillPercentColorProperty = BindableProperty.Create(
                 propertyName: "FillPercentColor",
                 returnType: typeof(Color),
                 declaringType: typeof(CDebateTimerButton),
                 defaultValue: Color.Transparent);

        /// <summary>
        /// Static initializers run once per type, so all buttons share these image sources.
        /// </summary>
        public static ImageSource ImageSourcePlay { get; private set; } = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_PLAY);
        public static ImageSource ImageSourcePause { get; private set; } = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_PAUSE);
        public static ImageSource ImageSourceStop { get; private set; } = Utilities.LoadImageFromResoure(Constants._DEFAULT_GRAPHICS_NAME_STOP);
        
        // constructor
        public CDebateTimerButton()
        {
            // Writing through base clears the base Button's own background, while the color set
            // through the hiding property stays in BackgroundColorProperty.
            base.BackgroundColor = Color.Transparent;
            this.Pressed += CButtonFill_Pressed;
            this.Released += CButtonFill_Released;
        }

        private void _Callback_timerButtonClick (object myContext)
        {

        }

        // button handlers
        void CButtonFill_Released(object sender, EventArgs e)
        {
            // For example, a release 900 ms after the press is not under 750 ms but is under 1500
            // ms, so it fires Long. If Released arrives with no earlier Pressed, m_dateLastPress
            // is still DateTime.MinValue and the click counts as VeryLong.
            TimeSpan timeDiff = DateTime.Now.Subtract(m_dateLastPress);
            if (timeDiff.CompareTo(_DEFAULT_BUTTON_CLICK_DURATION_LONG) < 0)
            {
                _FireEvent(eCDebateTimerButtonClickType.Short);
            }
            else if (timeDiff.CompareTo(_DEFAULT_BUTTON_CLICK_DURATION_VERYLONG) < 0)
            {
                _FireEvent(eCDebateTimerButtonClickType.Long);          
            }
            else
            {
                _FireEvent(eCDebateTimerButtonClickType.VeryLong);
            }
        }

        private void CButtonFill_Pressed(object sender, EventArgs e)
        {
            m_dateLastPress = DateTime.Now;
        }

        private void _FireEvent(eCDebateTimerButtonClickType myClickType)
        {
            // With no subscribers, the click is dropped.
            if (ButtonClick != null)
            {
               ButtonClick(this, myClickType); 
            }
        }

    } // class
} // namesapce
