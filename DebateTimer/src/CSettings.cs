/*
 * Holds the timer and display preferences of three modes (Public Forum, Lincoln-Douglas and
 * Speech) as named entries handled by the CSettingsBase library. Each entry is made of three
 * parts: a string key constant, a row in the static default table that gives the entry's type and
 * starting value, and a public property. The property's getter and setter just pass that key to
 * the base-class indexer. Callers reach the shared instance through the Settings property, which
 * builds it on first use over the Xamarin source. GetDefaultValues builds a separate instance over
 * the Null source with the same default table. Nothing is cached here, so every property read or
 * write goes straight to the base indexer.
 */
using Braletia.Tools.Settings;
using System;

namespace DebateTimer
{
    /// <summary>
    /// Both constructors are private, so instances come only from the static members below. Every
    /// instance is handed the same static default table, and the class keeps no per-instance state
    /// of its own.
    /// </summary>
    public class CSettings : CSettingsBase
    {

        /// <summary>
        /// Public Forum keys. The string values, not the constant names, are what reach the default
        /// table and the indexer. A setting's getter, setter and default row agree only because all
        /// three use the same constant, so editing a string moves all three to a new key together.
        /// Every string across the three groups is distinct; a repeated value would make two
        /// properties read and write one entry.
        /// </summary>
        protected const string _DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_MUTUAL_EXLUSION = "PublicForum_TimersAreMutuallyExclusive";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_RESET_LONG_CLICK = "PublicForum_IsTimerResetByLongClick";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_PF_RINGTONE_MUTED = "PublicForum_IsRingToneMuted";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_CONSTRUCTION_SPEECH = "PublicForum_ConstructionSpeech_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_CONSTRUCTION_CROSSFIRE = "PublicForum_ConstructionCrossfire_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_REBUTTAL_SPEECH = "PublicForum_RebuttalSpeech_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_REBUTTAL_CROSSFIRE = "PublicForum_RebuttalCrossfire_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_SUMMARY_SPEECH = "PublicForum_SummarySpeech_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_SUMMARY_CROSSFIRE = "PublicForum_SummaryCrossfire_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_FINALFOCUS_SPEECH = "PublicForum_FinalFocusSpeech_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_PREPTIME = "PublicForum_PrepTime_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_PF_SHOW_TEAM_CONFIG = "PublicForum_ShowTeamConfiguration";
        /// <summary>
        /// This key is the one int-typed entry; the Public Forum keys around it are Boolean or
        /// TimeSpan.
        /// </summary>
        protected const string _DEFAULT_STRING_SETTINGS_NAME_PF_COIN_FLIP_TOTAL = "PublicForum_CointFlipCount";


        /// <summary>
        /// Lincoln-Douglas keys follow the Public Forum layout: three Boolean switches, a
        /// team-display flag, one duration per round and a prep time. The prefix on each string
        /// keeps them apart from the Public Forum and Speech keys of the same meaning.
        /// </summary>
        protected const string _DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_MUTUAL_EXLUSION = "LincolnDouglas_TimersAreMutuallyExclusive";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_RESET_LONG_CLICK = "LincolnDouglas_IsTimerResetByLongClick";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_LD_RINGTONE_MUTED = "LincolnDouglas_IsRingToneMuted";

        /// <summary>
        /// Per-round durations for Lincoln-Douglas. The default table types them as TimeSpan and
        /// gives each as a whole number, which the DurationMS suffix marks as milliseconds.
        /// </summary>
        protected const string _DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_CONSTRUCTIVE = "LincolnDouglas_AC_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_NEGATIVE_CROSS_OF_AFFIRMATION = "LincolnDouglas_CrossOfAff_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_NEGATIVE_CONSTRUCTIVE = "LincolnDouglas_NC_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_CROSS_OF_NEGATIVE = "LincolnDouglas_CrossOfNeg_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_REBUTTAL_1 = "LincolnDouglas_1AR_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_NEGATIVE_REBUTTAL = "LincolnDouglas_NR_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_REBUTTAL_2 = "LincolnDouglas_2AR_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_PREPTIME = "LincolnDouglas_PrepTime_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_LD_SHOW_TEAM_CONFIG = "LincolnDouglas_ShowTeamConfiguration";


        /// <summary>
        /// Speech keys open with the same three switches as the other modes, followed by
        /// Speech-only entries.
        /// </summary>
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_TIMER_MUTUAL_EXLUSION = "Speech_TimersAreMutuallyExclusive";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_TIMER_RESET_LONG_CLICK = "Speech_IsTimerResetByLongClick";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_RINGTONE_MUTED = "Speech_IsRingToneMuted";
        /// <summary>
        /// Key for the remembered speech kind. Its default row is typed eSpeechType rather than
        /// Boolean or TimeSpan.
        /// </summary>
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_LAST_SELECTED = "Speech_LastSelectedSpeech";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_SHOW_HAND_SIGNALS = "Speech_ShowHandSignals";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_SHOW_HAND_SIGNALS_ALTERNATIVES = "Speech_UseHandSignalAlternatives";
        /// <summary>
        /// Each speech kind has a pair of keys, one for the speech itself and one for its
        /// preparation time. Each pair backs a matching pair of TimeSpan properties further down.
        /// </summary>
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_COMMENTARY = "Speech_Commentary_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_COMMENTARY_PREP = "Speech_CommentaryPrep_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DECLAMATION = "Speech_Declamation_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DECLAMATION_PREP = "Speech_DeclamationPrep_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DRAMATIC_INTERPRETATION = "Speech_DramaticIntepretation_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DRAMATIC_INTERPRETATION_PREP = "Speech_DramaticIntepretationPrep_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DUO_INTERPRETATION = "Speech_DuoInterpretation_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DUO_INTERPRETATION_PREP = "Speech_DuoInterpretatioPrepn_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXPOSITORY = "Speech_Expository_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXPOSITORY_PREP = "Speech_ExpositorPrepy_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_HUMOROUS_INTERPRETATION = "Speech_HumorousInterpretation_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_HUMOROUS_INTERPRETATION_PREP = "Speech_HumorousInterpretationPrep_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_IMPROMPTU = "Speech_Improptu_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_IMPROMPTU_PREP = "Speech_ImproptuPrep_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_INFORMATIVE = "Speech_InformativeSpeaking_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_INFORMATIVE_PREP = "Speech_InformativeSpeakingPrep_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXTEMPORANEOUS = "Speech_Extemporaneous_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXTEMPORANEOUS_PREP = "Speech_ExtemporaneouPreps_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_ORIGINAL_ORATORY = "Speech_OriginalOratory_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_ORIGINAL_ORATORY_PREP = "Speech_OriginalOratoryPrep_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_POETRY = "Speech_Poetry_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_POETRY_PREP = "Speech_PoetryPrep_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROGRAM_ORAL_INTERPRETATION = "Speech_ProgramOralInterpretation_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROGRAM_ORAL_INTERPRETATION_PREP = "Speech_ProgramOralInterpretationPrep_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROSE = "Speech_Prose_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROSE_PREP = "Speech_ProsePrep_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_STORYTELLING = "Speech_Storytelling_DurationMS";
        protected const string _DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_STORYTELLING_PREP = "Speech_StorytellingPrep_DurationMS";


        /// <summary>
        /// Static, so every instance from the factories is built over this one table. Each row
        /// gives a key, a declared type and a starting value. TimeSpan rows carry a bare integer;
        /// read as milliseconds, as the key suffix says, 240000 / 1000 = 240 s = 4 minutes, and
        /// 1800000 / 60000 = 30 minutes. Rows are grouped by mode and do not follow the order of
        /// the constants above; for example, the team-display rows sit with the switches.
        /// </summary>
        protected static CSettingsProperties _DEFAULT_PROPERTIES = new CSettingsProperties(new CSettingsProperty[] 
        {
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_MUTUAL_EXLUSION, typeof(System.Boolean), true),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_RESET_LONG_CLICK, typeof(System.Boolean), true),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_PF_RINGTONE_MUTED, typeof(System.Boolean), false),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_PF_SHOW_TEAM_CONFIG, typeof(System.Boolean), true),

            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_CONSTRUCTION_SPEECH, typeof(TimeSpan), 240000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_CONSTRUCTION_CROSSFIRE, typeof(TimeSpan), 180000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_REBUTTAL_SPEECH, typeof(TimeSpan), 240000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_REBUTTAL_CROSSFIRE, typeof(TimeSpan), 180000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_SUMMARY_SPEECH, typeof(TimeSpan), 180000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_SUMMARY_CROSSFIRE, typeof(TimeSpan), 180000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_FINALFOCUS_SPEECH, typeof(TimeSpan), 120000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_PREPTIME, typeof(TimeSpan), 180000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_PF_COIN_FLIP_TOTAL, typeof(int), 7),

            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_MUTUAL_EXLUSION, typeof(System.Boolean), true),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_RESET_LONG_CLICK, typeof(System.Boolean), true),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_LD_RINGTONE_MUTED, typeof(System.Boolean), false),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_LD_SHOW_TEAM_CONFIG, typeof(System.Boolean), true),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_CONSTRUCTIVE, typeof(TimeSpan), 360000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_NEGATIVE_CROSS_OF_AFFIRMATION, typeof(TimeSpan), 180000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_NEGATIVE_CONSTRUCTIVE, typeof(TimeSpan), 420000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_CROSS_OF_NEGATIVE, typeof(TimeSpan), 180000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_REBUTTAL_1, typeof(TimeSpan), 240000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_NEGATIVE_REBUTTAL, typeof(TimeSpan), 360000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_REBUTTAL_2, typeof(TimeSpan), 180000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_PREPTIME, typeof(TimeSpan), 240000),

            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_TIMER_MUTUAL_EXLUSION, typeof(System.Boolean), true),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_TIMER_RESET_LONG_CLICK, typeof(System.Boolean), true),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_RINGTONE_MUTED, typeof(System.Boolean), false),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_LAST_SELECTED, typeof(eSpeechType), eSpeechType.Commentary),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_SHOW_HAND_SIGNALS, typeof(System.Boolean), true),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_SHOW_HAND_SIGNALS_ALTERNATIVES, typeof(System.Boolean), true),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_COMMENTARY, typeof(TimeSpan), 300000), 
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_COMMENTARY_PREP, typeof(TimeSpan), 1200000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DECLAMATION, typeof(TimeSpan), 600000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DECLAMATION_PREP, typeof(TimeSpan), 0),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DRAMATIC_INTERPRETATION, typeof(TimeSpan), 600000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DRAMATIC_INTERPRETATION_PREP, typeof(TimeSpan), 0),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DUO_INTERPRETATION, typeof(TimeSpan), 600000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DUO_INTERPRETATION_PREP, typeof(TimeSpan), 0),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXPOSITORY, typeof(TimeSpan), 300000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXPOSITORY_PREP, typeof(TimeSpan), 0),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXTEMPORANEOUS, typeof(TimeSpan), 420000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXTEMPORANEOUS_PREP, typeof(TimeSpan), 1800000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_HUMOROUS_INTERPRETATION, typeof(TimeSpan), 600000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_HUMOROUS_INTERPRETATION_PREP, typeof(TimeSpan), 0),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_IMPROMPTU, typeof(TimeSpan), 420000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_IMPROMPTU_PREP, typeof(TimeSpan), 0),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_INFORMATIVE, typeof(TimeSpan), 600000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_INFORMATIVE_PREP, typeof(TimeSpan), 0),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_ORIGINAL_ORATORY, typeof(TimeSpan), 600000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_ORIGINAL_ORATORY_PREP, typeof(TimeSpan), 0),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_POETRY, typeof(TimeSpan), 420000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_POETRY_PREP, typeof(TimeSpan), 0),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROGRAM_ORAL_INTERPRETATION, typeof(TimeSpan), 600000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROGRAM_ORAL_INTERPRETATION_PREP, typeof(TimeSpan), 0),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROSE, typeof(TimeSpan), 420000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROSE_PREP, typeof(TimeSpan), 0),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_STORYTELLING, typeof(TimeSpan), 300000),
            new CSettingsProperty(_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_STORYTELLING_PREP, typeof(TimeSpan), 0),
            null
        });


        /// <summary>
        /// Holds the instance that Settings hands out. CreateSettingsXamarin assigns it, and the
        /// Settings getter assigns it again. Whichever assignment ran last decides what later
        /// Settings reads return.
        /// </summary>
        private static CSettings m_SingletonSettings = null;
        /// <summary>
        /// Used by both factories. The caller picks the source object, and the default table is
        /// passed through to the base class unchanged.
        /// </summary>
        private CSettings(ICSettingsPropertiesSource mySource, CSettingsProperties myDefaultProperties) : base(mySource, myDefaultProperties)
        {
        }

        /// <summary>
        /// Pairs the given default table with a new CSettingsPropertiesSource, so a caller gets
        /// that source type without supplying one.
        /// </summary>
        private CSettings(CSettingsProperties myDefaultProperties) : base(new CSettingsPropertiesSource(), myDefaultProperties)
        {
        }


        /// <summary>
        /// Always builds a new instance and overwrites the singleton field, even when one already
        /// exists. After a second call, Settings returns the second instance, while earlier
        /// references still point at the first.
        /// </summary>
        public static CSettings CreateSettingsXamarin()
        {
            m_SingletonSettings = new CSettings(new CSettingsPropertiesSource_Xamarin(), _DEFAULT_PROPERTIES);
            return m_SingletonSettings;
        }

        /// <summary>
        /// Returns a fresh instance on each call and never touches the singleton field, so using it
        /// has no effect on what Settings returns. It shares the static default table but uses the
        /// _Null source type in place of the Xamarin one.
        /// </summary>
        public static CSettings GetDefaultValues()
        {
            return new CSettings(new CSettingsPropertiesSource_Null(), _DEFAULT_PROPERTIES);
        }

        /// <summary>
        /// Lazy accessor. The first read creates the instance through CreateSettingsXamarin, which
        /// already assigns the field, so the assignment here stores the same reference a second
        /// time. Later reads return the stored instance without building another.
        /// </summary>
        public static CSettings Settings
        {
            get
            {
                // A null field means neither this getter nor CreateSettingsXamarin has run yet.
                if (null == m_SingletonSettings)
                {
                    m_SingletonSettings = CreateSettingsXamarin();
                }
                return m_SingletonSettings;
            }
        }


        // ////////////////////////////////////////////////////////////////////////////
        // LINCOLN DOUGLAS
        // ////////////////////////////////////////////////////////////////////////////
        public bool LincolnDouglas_IsAudioAlertsMuted
        {
            // Reads the Lincoln-Douglas muted flag through the base indexer. The indexer's result
            // becomes bool implicitly, the same path each getter in this class uses for its own
            // type. The default row gives false, so alerts start unmuted.
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_LD_RINGTONE_MUTED];
            }
            // Writes through the indexer with no range or change check here. Any validation or
            // persistence is whatever the base class does on assignment.
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_LD_RINGTONE_MUTED] = value;
            }
        }

        /// <summary>
        /// Default row gives true. Getter and setter share one key, so a value set here is the one
        /// read back; this class only stores the flag and acts on nothing.
        /// </summary>
        public bool LincolnDouglas_IsTimerResetByLongClick
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_RESET_LONG_CLICK];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_RESET_LONG_CLICK] = value;
            }
        }

        /// <summary>
        /// Default row gives true. This key is separate from the Public Forum and Speech keys of
        /// the same meaning, so changing it leaves the other two modes as they were.
        /// </summary>
        public bool LincolnDouglas_AreTimersMutuallyExclusive
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_MUTUAL_EXLUSION];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_MUTUAL_EXLUSION] = value;
            }
        }

        /// <summary>
        /// Team display flag for Lincoln-Douglas; the default is true.
        /// </summary>
        public bool LincolnDouglas_IsTeamConfigShown
        {
            // Getter and setter use the LD_SHOW_TEAM_CONFIG constant. The Public Forum team flag
            // uses its own key, so each mode keeps its own value.
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_LD_SHOW_TEAM_CONFIG];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_LD_SHOW_TEAM_CONFIG] = value;
            }
        }

        /// <summary>
        /// Default 360000; read as milliseconds, 360000 / 60000 = 6 minutes. The getter returns the
        /// indexer's value as TimeSpan with no clamping.
        /// </summary>
        public TimeSpan LincolnDouglasDuration_AC
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_CONSTRUCTIVE];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_CONSTRUCTIVE] = value;
            }
        }

        /// <summary>
        /// Default 180000, which is 180000 / 60000 = 3 minutes under the milliseconds reading.
        /// </summary>
        public TimeSpan LincolnDouglasDuration_NegCrossOfAff
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_NEGATIVE_CROSS_OF_AFFIRMATION];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_NEGATIVE_CROSS_OF_AFFIRMATION] = value;
            }
        }

        /// <summary>
        /// Default 420000, so 420000 / 60000 = 7 minutes. This is the longest Lincoln-Douglas
        /// default, one minute more than the affirmative constructive.
        /// </summary>
        public TimeSpan LincolnDouglasDuration_NC
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_NEGATIVE_CONSTRUCTIVE];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_NEGATIVE_CONSTRUCTIVE] = value;
            }
        }

        /// <summary>
        /// Default 180000, 3 minutes, the same as the opposite cross-examination above. The two are
        /// separate keys and can be changed independently.
        /// </summary>
        public TimeSpan LincolnDouglasDurationAffCrossOfNeg
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_CROSS_OF_NEGATIVE];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_CROSS_OF_NEGATIVE] = value;
            }
        }

        /// <summary>
        /// Default 240000, which is 240000 / 60000 = 4 minutes.
        /// </summary>
        public TimeSpan LincolnDouglasDuration_1AR
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_REBUTTAL_1];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_REBUTTAL_1] = value;
            }
        }

        /// <summary>
        /// Default 360000, 6 minutes under the milliseconds reading.
        /// </summary>
        public TimeSpan LincolnDouglasDuration_NR
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_NEGATIVE_REBUTTAL];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_NEGATIVE_REBUTTAL] = value;
            }
        }

        /// <summary>
        /// Default 180000, 3 minutes, one minute shorter than the first rebuttal default of 240000.
        /// </summary>
        public TimeSpan LincolnDouglasDuration_2AR
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_REBUTTAL_2];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_AFFIRMATIVE_REBUTTAL_2] = value;
            }
        }

        /// <summary>
        /// Default 240000, 4 minutes. That is one minute more than the Public Forum prep default of
        /// 180000, and the two are stored under different keys.
        /// </summary>
        public TimeSpan LincolnDouglasDuration_Prep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_PREPTIME];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_LD_TIMER_DURATION_PREPTIME] = value;
            }
        }

        // ////////////////////////////////////////////////////////////////////////////
        // PUBLIC FORUM
        // ////////////////////////////////////////////////////////////////////////////

        public int PublicForum_CoinFlipCount
        {
            // The only int-typed entry; the default row gives 7. No bounds are applied in this
            // class, so zero or a negative number passes straight to the indexer on set.
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_PF_COIN_FLIP_TOTAL];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_PF_COIN_FLIP_TOTAL] = value;
            }
        }

        /// <summary>
        /// Default row gives false. The key is distinct from the Lincoln-Douglas and Speech muted
        /// keys, so each mode is muted on its own.
        /// </summary>
        public bool PublicForum_IsAudioAlertsMuted
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_PF_RINGTONE_MUTED];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_PF_RINGTONE_MUTED] = value;
            }
        }

        /// <summary>
        /// Default row gives true, the same starting value as the other two modes' long-click keys.
        /// </summary>
        public bool PublicForum_IsTimerResetByLongClick
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_RESET_LONG_CLICK];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_RESET_LONG_CLICK] = value;
            }
        }

        /// <summary>
        /// Default row gives true. This Public Forum key is independent of the Lincoln-Douglas
        /// team-display key.
        /// </summary>
        public bool PublicForum_IsTeamConfigShown
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_PF_SHOW_TEAM_CONFIG];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_PF_SHOW_TEAM_CONFIG] = value;
            }
        }

        /// <summary>
        /// Default row gives true. Getter and setter both use the PF mutual-exclusion constant.
        /// </summary>
        public bool PublicForum_AreTimersMutuallyExclusive
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_MUTUAL_EXLUSION];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_MUTUAL_EXLUSION] = value;
            }
        }

        /// <summary>
        /// Default 240000; read as milliseconds, 240000 / 60000 = 4 minutes.
        /// </summary>
        public TimeSpan PublicForum_DurationConstructionSpeech
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_CONSTRUCTION_SPEECH];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_CONSTRUCTION_SPEECH] = value;
            }
        }


        /// <summary>
        /// Default 180000, 3 minutes. It has its own key, separate from the rebuttal and summary
        /// crossfire entries that share this default.
        /// </summary>
        public TimeSpan PublicForum_DurationConstructionCrossfire
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_CONSTRUCTION_CROSSFIRE];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_CONSTRUCTION_CROSSFIRE] = value;
            }
        }

        /// <summary>
        /// Default 240000, 4 minutes, matching the construction speech default.
        /// </summary>
        public TimeSpan PublicForum_DurationRebuttalSpeech
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_REBUTTAL_SPEECH];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_REBUTTAL_SPEECH] = value;
            }
        }


        /// <summary>
        /// Default 180000, 3 minutes under the milliseconds reading.
        /// </summary>
        public TimeSpan PublicForum_DurationRebuttalCrossfire
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_REBUTTAL_CROSSFIRE];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_REBUTTAL_CROSSFIRE] = value;
            }
        }

        /// <summary>
        /// Default 180000, 3 minutes, one minute shorter than the construction and rebuttal
        /// speeches.
        /// </summary>
        public TimeSpan PublicForum_DurationSummarySpeech
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_SUMMARY_SPEECH];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_SUMMARY_SPEECH] = value;
            }
        }


        /// <summary>
        /// Default 180000, 3 minutes, the same as the other two crossfire defaults.
        /// </summary>
        public TimeSpan PublicForum_DurationSummaryCrossfire
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_SUMMARY_CROSSFIRE];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_SUMMARY_CROSSFIRE] = value;
            }
        }

        /// <summary>
        /// Default 120000, which is 120000 / 60000 = 2 minutes, the shortest Public Forum default.
        /// </summary>
        public TimeSpan PublicForum_DurationFinalFocusSpeech
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_FINALFOCUS_SPEECH];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_FINALFOCUS_SPEECH] = value;
            }
        }

        /// <summary>
        /// Default 180000, 3 minutes. It is stored separately from the Lincoln-Douglas prep entry.
        /// </summary>
        public TimeSpan PublicForum_DurationPrepTime
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_PREPTIME];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_PF_TIMER_DURATION_PREPTIME] = value;
            }
        }


        // ////////////////////////////////////////////////////////////////////////////
        // SPEECHS
        // ////////////////////////////////////////////////////////////////////////////

        public bool Speech_IsHandSignalVisible
        {
            // Default row gives true. The value comes back from the indexer as bool with no
            // caching, so each read goes to the base class.
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_SHOW_HAND_SIGNALS];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_SHOW_HAND_SIGNALS] = value;
            }
        }

        /// <summary>
        /// Default row gives true. It has its own key, so in this class it can hold any value
        /// regardless of the visibility flag above.
        /// </summary>
        public bool Speech_UseHandSignalAlternatives
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_SHOW_HAND_SIGNALS_ALTERNATIVES];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_SHOW_HAND_SIGNALS_ALTERNATIVES] = value;
            }
        }


        /// <summary>
        /// Default row gives eSpeechType.Commentary. The indexer result is turned into eSpeechType
        /// implicitly, and the setter writes the enum value back under the same key.
        /// </summary>
        public eSpeechType Speech_LastSelectedSpeech
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_LAST_SELECTED];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_LAST_SELECTED] = value;
            }
        }

        /// <summary>
        /// Default row gives false, so Speech alerts start unmuted, as in the other two modes.
        /// </summary>
        public bool Speech_IsAudioAlertsMuted
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_RINGTONE_MUTED];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_RINGTONE_MUTED] = value;
            }
        }


        /// <summary>
        /// Default row gives true. The key is the Speech one, kept apart from the debate modes.
        /// </summary>
        public bool Speech_IsTimerResetByLongClick
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_TIMER_RESET_LONG_CLICK];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_TIMER_RESET_LONG_CLICK] = value;
            }
        }

        /// <summary>
        /// Default row gives true. Getter and setter both use the Speech mutual-exclusion constant.
        /// </summary>
        public bool Speech_AreTimersMutuallyExclusive
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_TIMER_MUTUAL_EXLUSION];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_TIMER_MUTUAL_EXLUSION] = value;
            }
        }

        /// <summary>
        /// Default 300000; read as milliseconds, 300000 / 60000 = 5 minutes.
        /// </summary>
        public TimeSpan Speech_Commentary
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_COMMENTARY];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_COMMENTARY] = value;
            }
        }


        /// <summary>
        /// Default 1200000, which is 1200000 / 60000 = 20 minutes. This and the extemporaneous prep
        /// entry are the only Speech prep defaults that are not 0.
        /// </summary>
        public TimeSpan Speech_CommentaryPrep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_COMMENTARY_PREP];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_COMMENTARY_PREP] = value;
            }
        }

        /// <summary>
        /// Default 600000, 10 minutes under the milliseconds reading.
        /// </summary>
        public TimeSpan Speech_Declamation
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DECLAMATION];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DECLAMATION] = value;
            }
        }


        /// <summary>
        /// Default 0, a zero-length duration. Most Speech prep entries start this way.
        /// </summary>
        public TimeSpan Speech_DeclamationPrep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DECLAMATION_PREP];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DECLAMATION_PREP] = value;
            }
        }

        /// <summary>
        /// Default 600000, 10 minutes.
        /// </summary>
        public TimeSpan Speech_DramaticInterpretation
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DRAMATIC_INTERPRETATION];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DRAMATIC_INTERPRETATION] = value;
            }
        }


        /// <summary>
        /// Default 0.
        /// </summary>
        public TimeSpan Speech_DramaticInterpretationPrep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DRAMATIC_INTERPRETATION_PREP];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DRAMATIC_INTERPRETATION_PREP] = value;
            }
        }

        /// <summary>
        /// Default 600000, 10 minutes.
        /// </summary>
        public TimeSpan Speech_DuoInterpretation
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DUO_INTERPRETATION];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DUO_INTERPRETATION] = value;
            }
        }


        /// <summary>
        /// Default 0. Getter and setter both use the DUO_INTERPRETATION_PREP constant, whatever its
        /// string spelling.
        /// </summary>
        public TimeSpan Speech_DuoInterpretationPrep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DUO_INTERPRETATION_PREP];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_DUO_INTERPRETATION_PREP] = value;
            }
        }

        /// <summary>
        /// Default 300000, 5 minutes.
        /// </summary>
        public TimeSpan Speech_Expository
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXPOSITORY];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXPOSITORY] = value;
            }
        }

        /// <summary>
        /// Default 0.
        /// </summary>
        public TimeSpan Speech_ExpositoryPrep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXPOSITORY_PREP];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXPOSITORY_PREP] = value;
            }
        }


        /// <summary>
        /// Default 420000; read as milliseconds, 420000 / 60000 = 7 minutes.
        /// </summary>
        public TimeSpan Speech_Extemoraneous
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXTEMPORANEOUS];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXTEMPORANEOUS]= value;
            }
        }

        /// <summary>
        /// Default 1800000, which is 1800000 / 60000 = 30 minutes, the largest default in the
        /// table.
        /// </summary>
        public TimeSpan Speech_ExtemoraneousPrep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXTEMPORANEOUS_PREP];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_EXTEMPORANEOUS_PREP] = value;
            }
        }


        /// <summary>
        /// Default 600000, 10 minutes.
        /// </summary>
        public TimeSpan Speech_HumorousInterpretation
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_HUMOROUS_INTERPRETATION];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_HUMOROUS_INTERPRETATION] = value;
            }
        }

        /// <summary>
        /// Default 0.
        /// </summary>
        public TimeSpan Speech_HumorousInterpretationPrep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_HUMOROUS_INTERPRETATION_PREP];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_HUMOROUS_INTERPRETATION_PREP] = value;
            }
        }

        /// <summary>
        /// Default 420000, 7 minutes. The setter's key expression has a stray space, but it refers
        /// to the same constant as the getter.
        /// </summary>
        public TimeSpan Speech_Impromptu
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_IMPROMPTU];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_IMPROMPTU ] = value;
            }
        }

        /// <summary>
        /// Default 0.
        /// </summary>
        public TimeSpan Speech_ImpromptuPrep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_IMPROMPTU_PREP];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_IMPROMPTU_PREP] = value;
            }
        }



        /// <summary>
        /// Default 600000, 10 minutes.
        /// </summary>
        public TimeSpan Speech_Informative
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_INFORMATIVE];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_INFORMATIVE] = value;
            }
        }

        /// <summary>
        /// Default 0.
        /// </summary>
        public TimeSpan Speech_InformativePrep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_INFORMATIVE_PREP];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_INFORMATIVE_PREP] = value;
            }
        }


        /// <summary>
        /// Default 600000, 10 minutes.
        /// </summary>
        public TimeSpan Speech_OriginalOratory
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_ORIGINAL_ORATORY];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_ORIGINAL_ORATORY] = value;
            }
        }

        /// <summary>
        /// Default 0.
        /// </summary>
        public TimeSpan Speech_OriginalOratoryPrep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_ORIGINAL_ORATORY_PREP];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_ORIGINAL_ORATORY_PREP] = value;
            }
        }

        /// <summary>
        /// Default 420000, 7 minutes.
        /// </summary>
        public TimeSpan Speech_Poetry
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_POETRY];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_POETRY] = value;
            }
        }

        /// <summary>
        /// Default 0.
        /// </summary>
        public TimeSpan Speech_PoetryPrep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_POETRY_PREP];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_POETRY_PREP] = value;
            }
        }



        /// <summary>
        /// Backed by the PROGRAM_ORAL_INTERPRETATION key even though the property name is shorter.
        /// Default 600000, 10 minutes.
        /// </summary>
        public TimeSpan Speech_OralInterpretation
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROGRAM_ORAL_INTERPRETATION];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROGRAM_ORAL_INTERPRETATION] = value;
            }
        }


        /// <summary>
        /// Default 0, stored under the PROGRAM_ORAL_INTERPRETATION_PREP key.
        /// </summary>
        public TimeSpan Speech_OralInterpretationPrep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROGRAM_ORAL_INTERPRETATION_PREP];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROGRAM_ORAL_INTERPRETATION_PREP] = value;
            }
        }



        /// <summary>
        /// Default 420000, 7 minutes.
        /// </summary>
        public TimeSpan Speech_Prose
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROSE];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROSE] = value;
            }
        }

        /// <summary>
        /// Default 0.
        /// </summary>
        public TimeSpan Speech_ProsePrep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROSE_PREP];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_PROSE_PREP] = value;
            }
        }


        /// <summary>
        /// Default 300000, 5 minutes, matching the commentary and expository defaults.
        /// </summary>
        public TimeSpan Speech_Storytelling
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_STORYTELLING];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_STORYTELLING] = value;
            }
        }


        /// <summary>
        /// Default 0. This is the last row of the default table before its closing element.
        /// </summary>
        public TimeSpan Speech_StorytellingPrep
        {
            get
            {
                return this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_STORYTELLING_PREP];
            }
            set
            {
                this[_DEFAULT_STRING_SETTINGS_NAME_SPEECH_DURATION_STORYTELLING_PREP] = value;
            }
        }





    }
}
