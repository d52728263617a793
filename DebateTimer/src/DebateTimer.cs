/*
 * Models timed speeches: per-type speech and prep durations are read from and written back to the
 * shared CSettings.Settings object, and a CSpeechProcess pairs a prep timer with a speech timer
 * built from those durations. Each CTimer counts down on ticks from CMasterClock.Master, raising
 * Tick events when the whole-second count drops and Alarm events when entries in its
 * CTimerAlarmCollection are reached. CSpeechProcess rebuilds both timers' alarm schedules on every
 * reset and forwards all timer events through its single TimerEvents event. A separate event-args
 * type wraps web view navigation so a handler can cancel it and open the URL externally.
 */
using System.Linq;
using System.Threading.Tasks;

namespace DebateTimer
{
    /// <summary>
    /// A speech and prep duration pair, optionally tagged with the speech type it belongs to; the
    /// static members map each type to its pair of properties on the settings object.
    /// </summary>
    public class CSpeechDurations
    {
        /// <summary>
        /// Left at the enum's default value when the two-argument constructor is used.
        /// </summary>
        public eSpeechType Type { get; private set; }
        public System.TimeSpan Speech { get; private set; } = System.TimeSpan.Zero;
        public System.TimeSpan PrepTime { get; private set; } = System.TimeSpan.Zero;

        /// <summary>
        /// Leaves Type at its default, so a pair built here and passed to SaveDurations is stored
        /// under that default type.
        /// </summary>
        public CSpeechDurations(System.TimeSpan mySpeechTime, System.TimeSpan myPrepTime)
        {
            this.Speech   = mySpeechTime;
            this.PrepTime = myPrepTime;
        }
        public CSpeechDurations(eSpeechType myType, System.TimeSpan mySpeechTime, System.TimeSpan myPrepTime)
        {
            this.Speech   = mySpeechTime;
            this.PrepTime = myPrepTime;
            this.Type     = myType;
        }

        /// <summary>
        /// Ignores this instance and saves the argument under the argument's own Type, which also
        /// persists the whole settings object.
        /// </summary>
        public async Task SaveDurations(CSpeechDurations myDurations)
        {
            await CSpeechDurations.SaveDurationsAs(myDurations.Type, myDurations);
        }

        /// <summary>
        /// Two pairs are equal when speech and prep match, whatever their Type; any other object,
        /// including null, falls to reference equality and so gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool pass = false;
            if (obj is CSpeechDurations)
            {
                CSpeechDurations dur = (CSpeechDurations) obj;
                pass = this.Speech.Equals(dur.Speech) && this.PrepTime.Equals(dur.PrepTime);
            }
            else
                pass = base.Equals(obj);
            return pass;
        }

        /// <summary>
        /// Builds a pair from the current live settings; types without a case, such as Unknown,
        /// return null, so callers must check before reading Speech or PrepTime.
        /// </summary>
        public static CSpeechDurations GetDurations(eSpeechType mySpeechType)
        {
            CSpeechDurations dur = null;
            switch (mySpeechType)
            {
                case eSpeechType.Commentary:                dur = new CSpeechDurations(mySpeechType, CSettings.Settings.Speech_Commentary, CSettings.Settings.Speech_CommentaryPrep);          break;
                case eSpeechType.Declamation:               dur = new CSpeechDurations(mySpeechType, CSettings.Settings.Speech_Declamation, CSettings.Settings.Speech_DeclamationPrep);              break;
                case eSpeechType.DramaticInterpretation:    dur = new CSpeechDurations(mySpeechType, CSettings.Settings.Speech_DramaticInterpretation, CSettings.Settings.Speech_DramaticInterpretationPrep); break;
                case eSpeechType.DuoInterpretation:         dur = new CSpeechDurations(mySpeechType, CSettings.Settings.Speech_DuoInterpretation, CSettings.Settings.Speech_DuoInterpretationPrep);    break;
                case eSpeechType.Expository:                dur = new CSpeechDurations(mySpeechType, CSettings.Settings.Speech_Expository, CSettings.Settings.Speech_ExpositoryPrep);              break;
                case eSpeechType.Extemporaneous:            dur = new CSpeechDurations(mySpeechType, CSettings.Settings.Speech_Extemoraneous, CSettings.Settings.Speech_ExtemoraneousPrep);    break;
                case eSpeechType.HumorousInterpretation:    dur = new CSpeechDurations(mySpeechType, CSettings.Settings.Speech_HumorousInterpretation, CSettings.Settings.Speech_HumorousInterpretationPrep); break;
                case eSpeechType.Impromptu:                 dur = new CSpeechDurations(mySpeechType, CSettings.Settings.Speech_Impromptu, CSettings.Settings.Speech_ImpromptuPrep);              break;
                case eSpeechType.Informative:               dur = new CSpeechDurations(mySpeechType, CSettings.Settings.Speech_Informative, CSettings.Settings.Speech_InformativePrep);              break;
                case eSpeechType.OriginalOratory:           dur = new CSpeechDurations(mySpeechType, CSettings.Settings.Speech_OriginalOratory, CSettings.Settings.Speech_OriginalOratoryPrep); break;
                case eSpeechType.Poetry:                    dur = new CSpeechDurations(mySpeechType, CSettings.Settings.Speech_Poetry, CSettings.Settings.Speech_PoetryPrep);                    break;
                case eSpeechType.ProgramOralInterpretation: dur = new CSpeechDurations(mySpeechType, CSettings.Settings.Speech_OralInterpretation, CSettings.Settings.Speech_OralInterpretationPrep); break;
                case eSpeechType.Prose:                     dur = new CSpeechDurations(mySpeechType, CSettings.Settings.Speech_Prose, CSettings.Settings.Speech_ProsePrep);                    break;
                case eSpeechType.StoryTelling:              dur = new CSpeechDurations(mySpeechType, CSettings.Settings.Speech_Storytelling, CSettings.Settings.Speech_StorytellingPrep);              break;
            }
            return dur;
        }

        /// <summary>
        /// Writes both values into the matching settings pair, then saves; an unlisted type changes
        /// nothing but still triggers the save.
        /// </summary>
        public static async Task SaveDurationsAs(eSpeechType mySpeechType, CSpeechDurations myDurations)
        {
            switch (mySpeechType)
            {
                case eSpeechType.Commentary:                CSettings.Settings.Speech_Commentary = myDurations.Speech;               CSettings.Settings.Speech_CommentaryPrep = myDurations.PrepTime;               break;
                case eSpeechType.Declamation:               CSettings.Settings.Speech_Declamation = myDurations.Speech;              CSettings.Settings.Speech_DeclamationPrep = myDurations.PrepTime;              break;
                case eSpeechType.DramaticInterpretation:    CSettings.Settings.Speech_DramaticInterpretation = myDurations.Speech;   CSettings.Settings.Speech_DramaticInterpretationPrep = myDurations.PrepTime;   break;
                case eSpeechType.DuoInterpretation:         CSettings.Settings.Speech_DuoInterpretation = myDurations.Speech;        CSettings.Settings.Speech_DuoInterpretationPrep = myDurations.PrepTime;        break;
                case eSpeechType.Expository:                CSettings.Settings.Speech_Expository = myDurations.Speech;               CSettings.Settings.Speech_ExpositoryPrep = myDurations.PrepTime;               break;
                case eSpeechType.Extemporaneous:            CSettings.Settings.Speech_Extemoraneous = myDurations.Speech;            CSettings.Settings.Speech_ExtemoraneousPrep = myDurations.PrepTime;            break;
                case eSpeechType.HumorousInterpretation:    CSettings.Settings.Speech_HumorousInterpretation = myDurations.Speech;   CSettings.Settings.Speech_HumorousInterpretationPrep = myDurations.PrepTime;   break;
                case eSpeechType.Impromptu:                 CSettings.Settings.Speech_Impromptu = myDurations.Speech;                CSettings.Settings.Speech_ImpromptuPrep = myDurations.PrepTime;                break;
                case eSpeechType.Informative:               CSettings.Settings.Speech_Informative = myDurations.Speech;              CSettings.Settings.Speech_InformativePrep = myDurations.PrepTime;              break;
                case eSpeechType.OriginalOratory:           CSettings.Settings.Speech_OriginalOratory = myDurations.Speech;          CSettings.Settings.Speech_OriginalOratoryPrep = myDurations.PrepTime;          break;
                case eSpeechType.Poetry:                    CSettings.Settings.Speech_Poetry = myDurations.Speech;                   CSettings.Settings.Speech_PoetryPrep = myDurations.PrepTime;                   break;
                case eSpeechType.ProgramOralInterpretation: CSettings.Settings.Speech_OralInterpretation = myDurations.Speech;       CSettings.Settings.Speech_OralInterpretationPrep = myDurations.PrepTime;       break;
                case eSpeechType.Prose:                     CSettings.Settings.Speech_Prose = myDurations.Speech;                    CSettings.Settings.Speech_ProsePrep = myDurations.PrepTime;                    break;
                case eSpeechType.StoryTelling:              CSettings.Settings.Speech_Storytelling = myDurations.Speech;             CSettings.Settings.Speech_StorytellingPrep = myDurations.PrepTime;             break;
            }
            // Awaited after the switch so the stored file reflects the values just assigned.
            await CSettings.Settings.Save();
        }

        /// <summary>
        /// Same mapping as GetDurations, but reads the CSettings returned by GetDefaultValues
        /// instead of CSettings.Settings, so the stored settings are not touched; unlisted types
        /// again return null.
        /// </summary>
        public static CSpeechDurations GetDefaultDurations(eSpeechType mySpeechType)
        {
            CSpeechDurations dur = null;
            CSettings settings = CSettings.GetDefaultValues();
            switch (mySpeechType)
            {
                case eSpeechType.Commentary:                dur = new CSpeechDurations(mySpeechType, settings.Speech_Commentary, settings.Speech_CommentaryPrep);          break;
                case eSpeechType.Declamation:               dur = new CSpeechDurations(mySpeechType, settings.Speech_Declamation, settings.Speech_DeclamationPrep);              break;
                case eSpeechType.DramaticInterpretation:    dur = new CSpeechDurations(mySpeechType, settings.Speech_DramaticInterpretation, settings.Speech_DramaticInterpretationPrep); break;
                case eSpeechType.DuoInterpretation:         dur = new CSpeechDurations(mySpeechType, settings.Speech_DuoInterpretation, settings.Speech_DuoInterpretationPrep);    break;
                case eSpeechType.Expository:                dur = new CSpeechDurations(mySpeechType, settings.Speech_Expository, settings.Speech_ExpositoryPrep);              break;
                case eSpeechType.Extemporaneous:            dur = new CSpeechDurations(mySpeechType, settings.Speech_Extemoraneous, settings.Speech_ExtemoraneousPrep);    break;
                case eSpeechType.HumorousInterpretation:    dur = new CSpeechDurations(mySpeechType, settings.Speech_HumorousInterpretation, settings.Speech_HumorousInterpretationPrep); break;
                case eSpeechType.Impromptu:                 dur = new CSpeechDurations(mySpeechType, settings.Speech_Impromptu, settings.Speech_ImpromptuPrep);              break;
                case eSpeechType.Informative:               dur = new CSpeechDurations(mySpeechType, settings.Speech_Informative, settings.Speech_InformativePrep);              break;
                case eSpeechType.OriginalOratory:           dur = new CSpeechDurations(mySpeechType, settings.Speech_OriginalOratory, settings.Speech_OriginalOratoryPrep); break;
                case eSpeechType.Poetry:                    dur = new CSpeechDurations(mySpeechType, settings.Speech_Poetry, settings.Speech_PoetryPrep);                    break;
                case eSpeechType.ProgramOralInterpretation: dur = new CSpeechDurations(mySpeechType, settings.Speech_OralInterpretation, settings.Speech_OralInterpretationPrep); break;
                case eSpeechType.Prose:                     dur = new CSpeechDurations(mySpeechType, settings.Speech_Prose, settings.Speech_ProsePrep);                    break;
                case eSpeechType.StoryTelling:              dur = new CSpeechDurations(mySpeechType, settings.Speech_Storytelling, settings.Speech_StorytellingPrep);              break;
            }
            return dur;
        }
    }


    /// <summary>
    /// Owns one prep timer and one speech timer for a single speech, keeping their alarm schedules
    /// and display name consistent with the current type and durations.
    /// </summary>
    public class CSpeechProcess
    {
        private CTimer       m_timerPrep;
        private CTimer       m_timerSpeech;
        private eSpeechType  m_typeSpeech;

        /// <summary>
        /// Receives every event from both timers; the sender argument tells which timer raised it.
        /// </summary>
        public event CTimer.CTimer_Event TimerEvents;

        /// <summary>
        /// Starts with type Unknown and zero durations, so GetDurations would return null for this
        /// type and only a later Reset gives usable times.
        /// </summary>
        public CSpeechProcess()
        {
            this._Init(eSpeechType.Unknown, System.TimeSpan.Zero, System.TimeSpan.Zero);
        }
        public CSpeechProcess(eSpeechType mySpeechType, CSpeechDurations myDurations)
        {
            this._Init(mySpeechType, myDurations.Speech, myDurations.PrepTime);
        }
        public CSpeechProcess(eSpeechType mySpeechType, System.TimeSpan mySpeechDuration, System.TimeSpan myPrepDuration)
        {
            this._Init(mySpeechType, mySpeechDuration, myPrepDuration);
        }

        /// <summary>
        /// Both timers must exist before Reset runs, because Reset reads their current durations
        /// and rebuilds their alarms.
        /// </summary>
        private void _Init(eSpeechType mySpeechType, System.TimeSpan mySpeechDuration, System.TimeSpan myPrepDuration)
        {
            m_typeSpeech  = mySpeechType;
            // Both timers share one handler so events from either reach TimerEvents.
            m_timerPrep   = new CTimer("Prep Time", myPrepDuration);    m_timerPrep.Events   += this._Callback_timer_Events;
            m_timerSpeech = new CTimer("Speech",    mySpeechDuration);  m_timerSpeech.Events += this._Callback_timer_Events;
            this.Reset();
        }

        /// <summary>
        /// A null category is ignored here; blank strings pass through and are then ignored by each
        /// timer's own SetCategory.
        /// </summary>
        public void SetCategory(string myCategory)
        {
            if (myCategory != null)
            {
                m_timerSpeech.SetCategory(myCategory);
                m_timerPrep.SetCategory(myCategory);
            }
        }
        public static string GetSpeechNameFromType(eSpeechType mySpeechType)
        {
            return Utilities.GetEnumDescription(mySpeechType);
        }

        /// <summary>
        /// Reapplies the timers' current durations, which rebuilds alarms and returns both timers
        /// to NotStarted with full time.
        /// </summary>
        public void Reset()
        {
            this.Reset(m_timerSpeech.Duration, m_timerPrep.Duration);
        }
        public void Reset(CSpeechDurations myDurations)
        {
            this.Reset(myDurations.Speech, myDurations.PrepTime);
        }
        /// <summary>
        /// Keeps the current speech type and only changes the durations.
        /// </summary>
        public void Reset(System.TimeSpan mySpeechDuration, System.TimeSpan myPrepDuration)
        {
            this.Reset(m_typeSpeech, mySpeechDuration, myPrepDuration);
        }
        public void Reset(eSpeechType mySpeechType, System.TimeSpan mySpeechDuration, System.TimeSpan myPrepDuration)
        {
            m_typeSpeech = mySpeechType;
            // Each timer is reset before its alarms are configured, because the configure step
            // compares alarm times to the timer's Duration that Reset has just set.
            m_timerPrep.Reset(myPrepDuration);                      this._ConfigurePrepTimer(m_timerPrep);
            m_timerSpeech.Reset(mySpeechDuration);                  this._ConfigureSpeechTimer(m_timerSpeech);
            // The name follows the type, so it is refreshed even when only durations change.
            this.Name = CSpeechProcess.GetSpeechNameFromType(m_typeSpeech);
        }

        /// <summary>
        /// As with the speech timer, alarms are cleared first and added only for times strictly
        /// below the duration. Example: a 10 s prep gets only the "Done" alarm, and a zero prep
        /// gets none.
        /// </summary>
        private void _ConfigurePrepTimer(CTimer myTimer)
        {
            myTimer.Alarms.Clear();

            System.TimeSpan span = new System.TimeSpan(0, 0, 10);
            // CompareTo is negative only when 10 s is strictly less than the duration, so the
            // 10-second pair needs a prep of at least 11 s.
            if (0 > span.CompareTo(myTimer.Duration))
            {   myTimer.Alarms.Add(new CTimerAlarm("10 seconds remain",   span, eTimerNotificationType.Alarm, null));
                span = new System.TimeSpan(0, 0, 7);
                // Blank-named and silent, it raises an Alarm event three seconds after the named
                // one; its collection key comes from its time because the name is blank.
                myTimer.Alarms.Add(new CTimerAlarm("", span, eTimerNotificationType.None, null));
            }
            span = new System.TimeSpan(0, 0, 0);
            if (0 > span.CompareTo(myTimer.Duration))
                myTimer.Alarms.Add(new CTimerAlarm("Done",                span, eTimerNotificationType.Done, null));
        }
        /// <summary>
        /// Adds each paired or single alarm only when its time is strictly below the duration.
        /// Example: for a 90 s speech the 2-minute pair is skipped, while the 1 minute and 45 s
        /// pair, the 30 and 20 s pair, the 15 and 10 s pair, the 5 to 1 second alarms and Done are
        /// added, followed by the four overtime alarms.
        /// </summary>
        private void _ConfigureSpeechTimer(CTimer myTimer)
        {
            myTimer.Alarms.Clear();

            System.TimeSpan span = new System.TimeSpan(0, 2, 0);
            if (0 > span.CompareTo(myTimer.Duration))
            {   myTimer.Alarms.Add(new CTimerAlarm("2 minutes remain",   span, eTimerNotificationType.None, null));
                span = new System.TimeSpan(0, 1, 45);
                // Blank name, so the collection keys it by its time text, which keeps it distinct
                // from the other blank entries.
                myTimer.Alarms.Add(new CTimerAlarm("",                span, eTimerNotificationType.None, null));
            }
            span = new System.TimeSpan(0, 1, 0);
            if (0 > span.CompareTo(myTimer.Duration))
            {   myTimer.Alarms.Add(new CTimerAlarm("1 minute remains",   span, eTimerNotificationType.None, null));
                span = new System.TimeSpan(0, 0, 45);
                myTimer.Alarms.Add(new CTimerAlarm("",                span, eTimerNotificationType.None, null));
            }
            span = new System.TimeSpan(0, 0, 30);
            if (0 > span.CompareTo(myTimer.Duration))
            {   myTimer.Alarms.Add(new CTimerAlarm("30 seconds remain",  span, eTimerNotificationType.None, null));
                span = new System.TimeSpan(0, 0, 20);
                myTimer.Alarms.Add(new CTimerAlarm("",                span, eTimerNotificationType.None, null));
            }
            span = new System.TimeSpan(0, 0, 15);
            if (0 > span.CompareTo(myTimer.Duration))
            {   myTimer.Alarms.Add(new CTimerAlarm("15 seconds remain",  span, eTimerNotificationType.None, null));
                span = new System.TimeSpan(0, 0, 10);
                myTimer.Alarms.Add(new CTimerAlarm("",                span, eTimerNotificationType.None, null));
            }
            span = new System.TimeSpan(0, 0, 5);
            if (0 > span.CompareTo(myTimer.Duration))
                myTimer.Alarms.Add(new CTimerAlarm( "5 seconds remain",  span, eTimerNotificationType.None, null));
            span = new System.TimeSpan(0, 0, 4);
            if (0 > span.CompareTo(myTimer.Duration))
                myTimer.Alarms.Add(new CTimerAlarm( "4 seconds remain",  span, eTimerNotificationType.None, null));
            span = new System.TimeSpan(0, 0, 3);
            if (0 > span.CompareTo(myTimer.Duration))
                myTimer.Alarms.Add(new CTimerAlarm( "3 seconds remain",  span, eTimerNotificationType.None, null));
            span = new System.TimeSpan(0, 0, 2);
            if (0 > span.CompareTo(myTimer.Duration))
                myTimer.Alarms.Add(new CTimerAlarm( "2 seconds remain",  span, eTimerNotificationType.None, null));
            span = new System.TimeSpan(0, 0, 1);
            if (0 > span.CompareTo(myTimer.Duration))
                myTimer.Alarms.Add(new CTimerAlarm( "1 second remains",  span, eTimerNotificationType.None, null));
            span = new System.TimeSpan(0, 0, 0);
            if (0 > span.CompareTo(myTimer.Duration))
                myTimer.Alarms.Add(new CTimerAlarm( "Done",              span, eTimerNotificationType.Done, null));
            // Overtime alarms use negative times and are added for every duration; each fires once
            // the truncated remaining seconds reach that value, so "15 seconds over" needs at
            // least -15.0 s remaining, since -14.9 truncates to -14.
            myTimer.Alarms.Add(new CTimerAlarm( "15 seconds over", new System.TimeSpan(0, 0, -15), eTimerNotificationType.Done, null));
            myTimer.Alarms.Add(new CTimerAlarm( "30 seconds over", new System.TimeSpan(0, 0, -30), eTimerNotificationType.Done, null));
            myTimer.Alarms.Add(new CTimerAlarm( "1 minute over",   new System.TimeSpan(0, -1, 0),  eTimerNotificationType.Done, null));
            myTimer.Alarms.Add(new CTimerAlarm( "2 minutes over",  new System.TimeSpan(0, -2, 0),  eTimerNotificationType.Done, null));
        }

        /// <summary>
        /// Forwards the event unchanged; with no subscriber it is dropped, which is the case for
        /// the Reset events raised while a constructor runs.
        /// </summary>
        private void _Callback_timer_Events(CTimer sender, CTimerEventArgs e)
        {
            if (this.TimerEvents != null)
                this.TimerEvents.Invoke(sender, e);
        }

        public eSpeechType Type { get { return m_typeSpeech; } }
        public string      Name { get; private set; }
        /// <summary>
        /// Compares the prep timer's stored duration, which is the value after the timer applies
        /// its duration limits.
        /// </summary>
        public bool IsPrepTimeAllowed { get { return !m_timerPrep.Duration.Equals(System.TimeSpan.Zero); } }

        public CTimer      PrepTime { get { return m_timerPrep; } }
        public CTimer      SpeechTime { get { return m_timerSpeech; } }
    }


    /// <summary>
    /// Context holds the previous name for NameChange and NicknameChange, the array of reached
    /// alarms for Alarm, and null for the other events raised in this code.
    /// </summary>
    public class CTimerEventArgs
    {
        public eCTimerEvent Event { get; private set; }
        public System.TimeSpan RemainingTime { get; private set; }
        public object Context { get; private set; }  // This is use to store some specific event date to go along with the event

        public CTimerEventArgs(eCTimerEvent myEvent, System.TimeSpan myRemaining, object myContext)
        {
            this.Event = myEvent;
            this.RemainingTime = myRemaining;
            this.Context = myContext;
        }
    }


    /// <summary>
    /// A countdown that advances while Running on each master clock tick, tracking whole seconds to
    /// raise Tick and Alarm events at most once per second boundary.
    /// </summary>
    public class CTimer
    {
        public delegate void CTimer_Event(CTimer sender, CTimerEventArgs e);
        public event CTimer_Event Events;

        private System.TimeSpan m_timespanDuration;
        private System.TimeSpan m_timespanRemaining;
        /// <summary>
        /// The whole seconds last reported; Tick and alarm checks run only when the truncated
        /// remaining seconds fall below it.
        /// </summary>
        private int m_lastSeconds;
        private CTimerAlarmCollection m_alarmCollection = new CTimerAlarmCollection();
        /// <summary>
        /// Guards the remaining time, last-second counter and reset fields shared by the tick
        /// handler and _ResetState.
        /// </summary>
        private readonly object m_lockCountdown = new object();

        public string Name { get; private set; } = "";
        public string Category { get; private set; } = "";
        public eCTimerState State { get; private set; } = eCTimerState.Stopped;
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// A null or blank name throws ArgumentException before any state is set.
        /// </summary>
        public CTimer(string myName, System.TimeSpan myDuration)
        {
            if (string.IsNullOrWhiteSpace(myName))
                throw new System.ArgumentException("Name arguement: '" + myName + "'");
            this.Name = myName;
            this._ResetState(myDuration);
            // No handler can be attached while the constructor runs, so this Created event finds
            // Events null and is not delivered.
            this._FireEvent(eCTimerEvent.Created, this.RemainingDuration, null);

            // The timer joins the shared master clock for its lifetime; Master_Tick drops ticks
            // unless the state is Running.
            CMasterClock.Master.Tick += this.Master_Tick;
        }

        /// <summary>
        /// The first entry sets the name and the second the nickname; further entries are ignored,
        /// and an empty or null array changes nothing.
        /// </summary>
        public void SetNames(string[] myStrings)
        {
            if (myStrings != null)
            {
                if (1 <= myStrings.Length)
                    this.SetName(myStrings[0]);
                if (2 <= myStrings.Length)
                    this.SetNickname(myStrings[1]);
            }
        }
        public void SetNames(string myName, string myNickname)
        {
            this.SetName(myName);
            this.SetNickname(myNickname);
        }
        /// <summary>
        /// Blank names are ignored and raise no event; otherwise the NameChange event carries the
        /// old name as its context.
        /// </summary>
        public void SetName(string myName)
        {
            if (!string.IsNullOrWhiteSpace(myName))
            {
                string oldName = this.Name;
                this.Name = myName;
                this._FireEvent(eCTimerEvent.NameChange, this.RemainingDuration, oldName);
            }
        }
        /// <summary>
        /// Unlike SetName, null or blank values are accepted and the NicknameChange event is raised
        /// on every call.
        /// </summary>
        public void SetNickname(string myNickname)
        {
            string oldNickname = this.Nickname;
            this.Nickname = myNickname;
            this._FireEvent(eCTimerEvent.NicknameChange, this.RemainingDuration, oldNickname);
        }

        /// <summary>
        /// Falls back to Name when the nickname is not preferred or is blank.
        /// </summary>
        public string NamePreferred
        {
            get
            {
                string name = this.Name;
                if (this.IsNicknamePreferred && !string.IsNullOrWhiteSpace(this.Nickname))
                    name = this.Nickname;
                return name;
            }
        }

        public string Nickname { get; private set; }
        public bool   IsNicknamePreferred { get; set; }

        public void SetCategory(string myCategory)
        {
            if (!string.IsNullOrWhiteSpace(myCategory))
                this.Category = myCategory;
        }

        /// <summary>
        /// Starting from Stopped continues from the current remaining time, because Stop does not
        /// restore the duration; only Reset does.
        /// </summary>
        public void Start()
        {
            if (this.State == eCTimerState.NotStarted || this.State == eCTimerState.Stopped)
            {
                this.State = eCTimerState.Running;
                this._FireEvent(eCTimerEvent.Start, this.RemainingDuration, null);
            }
        }
        /// <summary>
        /// Keeps the remaining time, so a later Start picks up where the countdown stopped.
        /// </summary>
        public void Stop()
        {
            if (this.State == eCTimerState.Running || this.State == eCTimerState.Paused)
            {
                this.State = eCTimerState.Stopped;
                this._FireEvent(eCTimerEvent.Stop, this.RemainingDuration, null);
            }
        }
        /// <summary>
        /// Pause and Resume only move between Running and Paused; calls from other states do
        /// nothing and raise no event.
        /// </summary>
        public void Pause()
        {
            if (this.State == eCTimerState.Running)
            {
                this.State = eCTimerState.Paused;
                this._FireEvent(eCTimerEvent.Pause, this.RemainingDuration, null);
            }
        }
        public void Resume()
        {
            if (this.State == eCTimerState.Paused)
            {
                this.State = eCTimerState.Running;
                this._FireEvent(eCTimerEvent.Resume, this.RemainingDuration, null);
            }
        }
        /// <summary>
        /// Restarts with the current duration and raises a Reset event.
        /// </summary>
        public void Reset()
        {
            this.Reset(m_timespanDuration);
        }
        public void Reset(System.TimeSpan myNewDuration)
        {
            this._ResetState(myNewDuration);
            this._FireEvent(eCTimerEvent.Reset, this.RemainingDuration, null);
        }
        /// <summary>
        /// Puts the timer back to NotStarted with the full duration, clears IsDone and LatestAlarm,
        /// and rearms every alarm without removing any.
        /// </summary>
        private void _ResetState(System.TimeSpan myDuration)
        {
            // The stored duration is whatever this limit check returns, so Duration can differ
            // from the value passed in.
            myDuration = App.EnsureTimerDurationWithinLimits(myDuration);
            lock (m_lockCountdown)
            {
                m_timespanRemaining = m_timespanDuration = myDuration;
                // Seeding with the full seconds means the first Tick event comes when the
                // countdown crosses the next lower second, e.g. from 60 to 59.
                m_lastSeconds = (int) m_timespanDuration.TotalSeconds;
                this.State = eCTimerState.NotStarted;
                this.IsDone = false;
                this.LatestAlarm = null;
                this.Alarms.Reset();
            }
        }

        public override string ToString()
        {
            return "Timer: " + this.Name;
        }

        public System.TimeSpan Duration { get { return m_timespanDuration; } }
        public System.TimeSpan RemainingDuration { get { return m_timespanRemaining; } }
        public CTimerAlarmCollection Alarms { get { return m_alarmCollection; } }
        public object Context { get; set; }

        /// <summary>
        /// Each running tick subtracts the clock's delta on a thread-pool task, so Tick and Alarm
        /// handlers run off the clock's thread and inside the countdown lock.
        /// </summary>
        private async void Master_Tick(CMasterClock sender, CMasterClockEventArgs e)
        {
            // Read before the lock, so a tick already queued when the timer pauses can still
            // subtract its delta.
            if (this.State != eCTimerState.Running)
                return;
            await Task.Run(() =>
            {
                // One tick at a time, and never during a reset, changes the countdown.
                lock (m_lockCountdown)
                {
                    System.TimeSpan timeSpanDelta = e.Delta;
                    // The countdown continues below zero, which lets the negative overtime alarms
                    // be reached.
                    m_timespanRemaining = m_timespanRemaining.Subtract(timeSpanDelta);
                    // Example: at 59.3 s with m_lastSeconds 60, truncation gives 59, so one Tick
                    // is raised and 59 is stored; further ticks at 59.1 s raise nothing until the
                    // value drops below 59.
                    if (m_lastSeconds > (int)m_timespanRemaining.TotalSeconds)
                    {
                        m_lastSeconds = (int)m_timespanRemaining.TotalSeconds;
                        // True when the truncated seconds are zero or less, so IsDone is set once
                        // fewer than one whole second remains, e.g. at 0.8 s.
                        if (0 <= 0.CompareTo((int)m_timespanRemaining.TotalSeconds))
                            this.IsDone = true;
                        this._FireEvent(eCTimerEvent.Tick, this.RemainingDuration, null);
                        // Returns every not-yet-triggered alarm at or above the current second and
                        // latches each, so a large delta can deliver several alarms in one event.
                        CTimerAlarm[] alarms = m_alarmCollection.IsAlarmTriggeredByTime(m_timespanRemaining);
                        if (alarms != null && 0 < alarms.Length)
                        {
                            // Sorting by time descending puts the smallest time last. Example:
                            // dropping from 16 s to 9 s reaches the 15 s and 10 s alarms, and
                            // LatestAlarm becomes the 10 s one.
                            alarms = alarms.OrderByDescending(x => x.AlarmTime).ToArray();
                            this.LatestAlarm = alarms[alarms.Length - 1];
                            this._FireEvent(eCTimerEvent.Alarm, this.RemainingDuration, alarms);
                        }
                    }
                }
            });
        }

        public CTimerAlarm LatestAlarm { get; private set; }

        public bool IsDone { get; private set; }

        /// <summary>
        /// Returns remaining over total duration, so the value falls from 1.0 toward 0 as time runs
        /// out. Example: 30 s left of 120 s gives 0.25, and overtime gives negative values.
        /// </summary>
        public float PercentComplete
        {
            get
            {
                float ret = 0.0F;
                try
                {
                    ret = (float)( this.RemainingDuration.TotalMilliseconds / this.Duration.TotalMilliseconds );
                }
                catch { }
                return ret;
            }
        }

        /// <summary>
        /// Events are raised synchronously on the calling thread, so a handler that blocks also
        /// holds up the caller, including the tick handler inside its lock.
        /// </summary>
        private void _FireEvent(eCTimerEvent myEvent, System.TimeSpan myRemainingDuration, object myContext)
        {
            if (this.Events != null)
            {
                CTimerEventArgs e = new CTimerEventArgs(myEvent, myRemainingDuration, myContext);
                this.Events(this, e);
            }
        }
    }



    /// <summary>
    /// A one-shot marker at a remaining-time value; once triggered it stays triggered until Reset.
    /// </summary>
    public class CTimerAlarm
    {
        public string Name { get; private set; }
        public System.TimeSpan AlarmTime { get; private set; }
        public bool IsTriggered { get; private set; }
        public eTimerNotificationType BuzzNotificationType { get; private set; }
        public string SoundNotification { get; set; }
        public object Context { get; set; }

        /// <summary>
        /// This constructor leaves BuzzNotificationType at the enum default and SoundNotification
        /// null.
        /// </summary>
        public CTimerAlarm(string myName, System.TimeSpan myTime)
        {
            this.Name = myName;
            this.AlarmTime = myTime;
            this.IsTriggered = false;
        }
        public CTimerAlarm(string myName, System.TimeSpan myTime, eTimerNotificationType myBuzzType, string mySound)
        {
            this.Name = myName;
            this.AlarmTime = myTime;
            this.IsTriggered = false;
            this.BuzzNotificationType = myBuzzType;
            this.SoundNotification = mySound;
        }

        public void Reset()
        {
            this.IsTriggered = false;
        }

        /// <summary>
        /// Returns true only on the first call that reaches the alarm; later calls return false
        /// until Reset clears the flag.
        /// </summary>
        public bool IsAlarmTriggeredByTime(System.TimeSpan myTimeSpan)
        {
            bool b = false;
            if (!this.IsTriggered)
            {
                // Compares whole seconds after truncation. Example: a 10 s alarm triggers at 10.4
                // s remaining because both sides become 10, but not at 11.2 s.
                if (0 >= ((int)myTimeSpan.TotalSeconds).CompareTo((int)this.AlarmTime.TotalSeconds))
                    b = this.IsTriggered = true;
            }
            return b;
        }

        public override string ToString()
        {
            // Shows the time as minutes and seconds, e.g. a 1 minute 45 second alarm as "01:45".
            return this.Name + " (" + this.AlarmTime.ToString("mm\\:ss") + ") " + (this.IsTriggered ? "Triggered" : "Not triggered");
        }
    }


    /// <summary>
    /// Alarms stored by a key derived from name or time; enumeration yields the stored alarms, and
    /// callers needing time order sort them, as the tick handler does.
    /// </summary>
    public class CTimerAlarmCollection : System.Collections.Generic.IEnumerable<CTimerAlarm>
    {
        private System.Collections.Generic.Dictionary<string, CTimerAlarm> m_dictAlarm = new System.Collections.Generic.Dictionary<string, CTimerAlarm>();

        public CTimerAlarmCollection() { }

        public bool Add(CTimerAlarm myAlarm)
        {
            bool pass = false;
            if (myAlarm != null)
            {
                // Names are the keys, compared without regard to case; a silent alarm with a blank
                // name is keyed by its time, so each one is kept. Adding a second alarm whose key
                // matches an existing one leaves the first in place and returns false.
                string key = string.IsNullOrWhiteSpace(myAlarm.Name) ? myAlarm.AlarmTime.ToString() : myAlarm.Name.ToUpper();
                if (!m_dictAlarm.ContainsKey(key))
                {   m_dictAlarm[key] = myAlarm;
                    pass = true;
                }
            }
            return pass;
        }

        /// <summary>
        /// Uses the same key rule as Add, so any alarm with a matching name, or blank name and
        /// equal time, removes the stored entry.
        /// </summary>
        public bool Remove(CTimerAlarm myAlarm)
        {
            bool pass = false;
            if (myAlarm != null)
            {
                string key = string.IsNullOrWhiteSpace(myAlarm.Name) ? myAlarm.AlarmTime.ToString() : myAlarm.Name.ToUpper();
                if (m_dictAlarm.ContainsKey(key))
                {   pass = m_dictAlarm.Remove(key);
                }
            }
            return pass;
        }

        /// <summary>
        /// The key is upper-cased before lookup, so names match without regard to case; blank-named
        /// alarms are found by their time text, and blank or unknown keys return null.
        /// </summary>
        public CTimerAlarm this[string myKey]
        {
            get
            {
                CTimerAlarm alarm = null;
                if (!string.IsNullOrWhiteSpace(myKey))
                {   myKey = myKey.ToUpper();
                    if (m_dictAlarm.ContainsKey(myKey))
                        alarm = m_dictAlarm[myKey];
                }
                return alarm;
            }
        }

        public void Clear()
        {
            m_dictAlarm.Clear();
        }

        /// <summary>
        /// Checks every alarm, latching each one that fires; the result is empty rather than null
        /// when none fire.
        /// </summary>
        public CTimerAlarm[] IsAlarmTriggeredByTime(System.TimeSpan myTime)
        {
            System.Collections.Generic.List<CTimerAlarm> ret = new System.Collections.Generic.List<CTimerAlarm>();
            foreach (CTimerAlarm alarm in this)
            {
                if (alarm.IsAlarmTriggeredByTime(myTime))
                    ret.Add(alarm);
            }
            return ret.ToArray();
        }
        /// <summary>
        /// Clears trigger flags only; the alarms themselves remain, unlike Clear.
        /// </summary>
        public void Reset()
        {
            foreach (CTimerAlarm alarm in this)
            {
                alarm.Reset();
            }
        }

        public override string ToString()
        {
            return "Alarms: " + this.Count + " alarms";
        }

        #region IEnumerable Implemetation

        public int Count { get { return m_dictAlarm.Count; } }

        /// <summary>
        /// Both enumerators read the dictionary values directly, so adding or removing alarms
        /// during enumeration would break the loop.
        /// </summary>
        public System.Collections.Generic.IEnumerator<CTimerAlarm> GetEnumerator()
        {
            return m_dictAlarm.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_dictAlarm.Values.GetEnumerator();
        }

        #endregion
    }



    /// <summary>
    /// Wraps a web view navigating event with parsed URL parts and a context, so a handler can
    /// cancel the navigation or open the URL outside the view.
    /// </summary>
    public class CWebViewNavigateMonitorEventArgs
    {
        private Xamarin.Forms.WebNavigatingEventArgs m_originalArgs;

        public string FullUrl { get; private set; }
        public eWebViewNavigateMonitorEvent EventType { get; private set; }
        public object Context { get; private set; }
        public System.String Protocol { get; private set; }
        public System.String Host { get; private set; }
        public System.String Uri { get; private set; }
        public System.String Query { get; private set; }
        /// <summary>
        /// Reads and writes the wrapped Xamarin.Forms args, so setting it cancels the web view's
        /// own navigation.
        /// </summary>
        public bool Cancel { get { return m_originalArgs.Cancel; } set { m_originalArgs.Cancel = value; } }

        public CWebViewNavigateMonitorEventArgs(eWebViewNavigateMonitorEvent myEvent, Xamarin.Forms.WebNavigatingEventArgs myOriginalArgs, object myContext,
                                                    string myProtocol, string myHost, string myUri, string myQuery)
        {
            this.EventType  = myEvent;
            this.Context    = myContext;
            this.Protocol   = myProtocol;
            this.Host       = myHost;
            this.Uri        = myUri;
            this.Query      = myQuery;
            m_originalArgs  = myOriginalArgs;
            // FullUrl is filled only for OpenUrl events, from the context's text; for other events
            // it stays null.
            if (myEvent == eWebViewNavigateMonitorEvent.OpenUrl)
            {   this.FullUrl = myContext.ToString();
            }
        }

        /// <summary>
        /// This method can be used for a user to complete the process in the event there is no special callback set and the urlslug is '#'.
        /// </summary>
        /// <returns></returns>
        public async Task LaunchUrl()
        {
            // Other event types do nothing; for OpenUrl the in-view navigation is cancelled first,
            // then the platform launcher is asked to open the URL.
            if (this.EventType == eWebViewNavigateMonitorEvent.OpenUrl)
            {   this.Cancel = true;
                await Xamarin.Essentials.Launcher.TryOpenAsync(this.FullUrl);
            }
        }
    }
}
