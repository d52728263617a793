/*
 * Holds shared application-wide values: time limits for the demo and full timers, names and
 * identifiers for each edition, image file names under a graphics folder, help and web paths,
 * layout names used for sizing, and speaker labels for each debate session.
 */
using System;

namespace DebateTimer
{
	// some constants
	public class Constants
	{
		// ------------------------------------------------------

		// how many seconds of time the demo timer gets
		public static readonly TimeSpan _DEFAULT_APPLICATION_DEMO_TIMER_LIMIT_VALUE = new TimeSpan(0, 0, 0, _DEFAULT_APPLICATION_DEMO_TIMER_LIMIT_SECONDS);

		// what a demo timer would typically start at
		public static readonly TimeSpan _DEFAULT_APPLICATION_DEMO_TIMER_MAX_VALUE = new TimeSpan(0, 0, 0, _DEFAULT_APPLICATION_DEMO_TIMER_LIMIT_SECONDS-1);
		public const string _DEFAULT_APPLICATION_DEMO_NAME = "Speech & Debate Timer Demo";
		/// <summary>
		/// This is the same name with the ampersand escaped as &amp;amp; and the word Demo wrapped
		/// in emphasis, for insertion into HTML text.
		/// </summary>
		public const string _DEFAULT_APPLICATION_DEMO_NAME_HTML = "Speech &amp; Debate Timer <em>Demo</em>";
		/// <summary>
		/// Each edition has separate per-platform identifiers, one for Android and one for iOS.
		/// </summary>
		public const string _DEFAULT_APPLICATION_DEMO_GUID_ANDROID = "{00000000-0000-0000-0000-000000000001}";
		public const string _DEFAULT_APPLICATION_DEMO_GUID_IOS = "{00000000-0000-0000-0000-000000000002}";

		// how many seconds of time the regular timer gets
		public static readonly TimeSpan _DEFAULT_APPLICATION_TIMER_LIMIT_VALUE = new TimeSpan(0, 0, 0, _DEFAULT_APPLICATION_TIMER_LIMIT_SECONDS);
		/// <summary>
		/// 3600 - 1 gives 3599 seconds, or 59 minutes 59 seconds, one second under the hour limit,
		/// just as the demo maximum above is 60 - 1 = 59 seconds.
		/// </summary>
		public static readonly TimeSpan _DEFAULT_APPLICATION_TIMER_MAX_VALUE = new TimeSpan(0, 0, 0, _DEFAULT_APPLICATION_TIMER_LIMIT_SECONDS-1);
		public const string _DEFAULT_APPLICATION_NAME = "Speech & Debate Timer";
		public const string _DEFAULT_APPLICATION_NAME_HTML = "Speech &amp; Debate Timer";
		public const string _DEFAULT_APPLICATION_GUID_ANDROID = "{00000000-0000-0000-0000-000000000003}";
		public const string _DEFAULT_APPLICATION_GUID_IOS = "{00000000-0000-0000-0000-000000000004}";


		/// <summary>
		/// These are declared below the TimeSpan fields that use them, but as const values they are
		/// compile-time constants, so those fields get 60 and 3600 seconds rather than zero;
		/// changing one moves both the limit and its matching maximum.
		/// </summary>
		public const int	_DEFAULT_APPLICATION_DEMO_TIMER_LIMIT_SECONDS = 60; // 1 minute
		public const int	_DEFAULT_APPLICATION_TIMER_LIMIT_SECONDS = 60 * 60; // 1 hour

		/// <summary>
		/// This is the folder name for the image files listed below, whose names carry no folder of
		/// their own.
		/// </summary>
		public const string _DEFAULT_GRAPHICS_PATH_DIR_GRAPHICS = "Graphics";
		public const string _DEFAULT_GRAPHICS_NAME_PLAY		= "playButton.png";
		public const string _DEFAULT_GRAPHICS_NAME_PAUSE	= "pauseButton.png";
		public const string _DEFAULT_GRAPHICS_NAME_STOP		= "stopButton.png";
		public const string _DEFAULT_GRAPHICS_NAME_SETTINGS = "settings.png";
		public const string _DEFAULT_GRAPHICS_NAME_RECYCLE	= "recycle.png";
		public const string _DEFAULT_GRAPHICS_NAME_AUDIO	= "audio.png";
		public const string _DEFAULT_GRAPHICS_NAME_AUDIO_MUTE = "audioMute.png";
		public const string _DEFAULT_GRAPHICS_NAME_DEBATE_PUBLIC_FORUM = "debatePublicForum.png";
		public const string _DEFAULT_GRAPHICS_NAME_DEBATE_LINCOLN_DOUGLAS = "debateLincolnDouglas.png";
		public const string _DEFAULT_GRAPHICS_NAME_DEBATE_SPEECH = "debateSpeech.png";
		public const string _DEFAULT_GRAPHICS_NAME_DEBATE_QUESTIONS = "debateQuestion.png";
		public const string _DEFAULT_GRAPHICS_NAME_INFO		= "info.png";
		public const string _DEFAULT_GRAPHICS_NAME_COIN_FLIP = "coinFlip.png";
		public const string _DEFAULT_GRAPHICS_NAME_HAND_GESTURE_1 = "handGesture-1.png";
		public const string _DEFAULT_GRAPHICS_NAME_HAND_GESTURE_2 = "handGesture-2.png";
		public const string _DEFAULT_GRAPHICS_NAME_HAND_GESTURE_3 = "handGesture-3.png";
		public const string _DEFAULT_GRAPHICS_NAME_HAND_GESTURE_4 = "handGesture-4.png";
		public const string _DEFAULT_GRAPHICS_NAME_HAND_GESTURE_5 = "handGesture-5.png";
		public const string _DEFAULT_GRAPHICS_NAME_HAND_GESTURE_HALF = "handGesture-Half.png";
		public const string _DEFAULT_GRAPHICS_NAME_HAND_GESTURE_QUARTER = "handGesture-Quarter.png";
		public const string _DEFAULT_GRAPHICS_NAME_HAND_GESTURE_QUARTER_ALTERNATIVE = "handGesture-Quarter-Alternate.png";
		public const string _DEFAULT_GRAPHICS_NAME_HAND_GESTURE_DONE = "handGesture-Done.png";

		/// <summary>
		/// Two help paths exist: a folder-relative HTML page and a bare file name.
		/// </summary>
		public const string _DEFAULT_WEB_HELP_HOME= "Help/Help.html";

		/// <summary>
		/// These are absolute https addresses, unlike the relative help paths; if opened inside a
		/// monitored WebView they fall to the monitor's default case and raise OpenUrl.
		/// </summary>
		public const string _DEFAULT_URL_DEBATE_JUDGING_RESOURCES = "https://www.speechanddebate.org/judge-training/";
		public const string _DEFAULT_URL_DEBATE_EVENT_INFORMATION = "https://www.speechanddebate.org/competition-events/";

		public const string _DEFAULT_PATH_HELP = "help.htm";

		// used for getting the sizing of the pages
		public const string _DEFAULT_PAGE_RESIZING_LAYOUT_NAME = "layout_ForSizing";
		public const string _DEFAULT_PAGE_RESIZING_DEBATE_TIMER_BUTTON_NAME = "button_ForSizing";

		// string constants for the Debate Sessions
		public const string					_DEFAULT_STRING_NAME_SESSION_PF_A = "1st Constructive";
		/// <summary>
		/// Each session name is followed by its numbered speaker arrays. Each array holds a long
		/// label and then a shorter one, except the prep-time arrays, which hold a single label, so
		/// code reading the second entry must allow for them.
		/// </summary>
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_PF_A1 = { "Affirmative (1AC)", "Aff (1AC)" };
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_PF_A2 = { "Negative (1NC)", "Neg (1NC)" };
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_PF_A3 = { "Crossfire (CX)", "Crossfire (CX)" };

		public const string					_DEFAULT_STRING_NAME_SESSION_PF_B = "2nd Constructive";
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_PF_B1 = { "Affirmative (2AC)", "Aff (2AC)" };
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_PF_B2 = { "Negative (2NC)", "Neg (2NC)" };
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_PF_B3 = { "Crossfire (CX)", "Crossfire (CX)" };

		public const string					_DEFAULT_STRING_NAME_SESSION_PF_C = "Rebuttal";
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_PF_C1 = { "Affirmative (1AR)", "Aff (1AR)" };
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_PF_C2 = { "Negative (1NR)", "Neg (1NR)" };
		/// <summary>
		/// Unlike the other crossfire entries, the long and short labels differ here.
		/// </summary>
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_PF_C3 = { "Grand Crossfire (CX)", "Crossfire (CX)" };

		public const string					_DEFAULT_STRING_NAME_SESSION_PF_D = "Final Focus";
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_PF_D1 = { "Affirmative (2AR)", "Aff (2AR)" };
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_PF_D2 = { "Negative (2NR)", "Neg (2NR)" };

		/// <summary>
		/// Prep time lists teams rather than speeches, with one label each.
		/// </summary>
		public const string					_DEFAULT_STRING_NAME_SESSION_PF_E = "Prep Time";
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_PF_E1 = { "Team 1" };
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_PF_E2 = { "Team 2" };

		/// <summary>
		/// The LD sessions follow the same layout; the cross-examination array sits after the
		/// affirmative in the first session and before the negative in the second.
		/// </summary>
		public const string					_DEFAULT_STRING_NAME_SESSION_LD_A = "Aff Constructive";
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_LD_A1 = { "Affirmative (1AC)", "Aff (1AC)" };
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_LD_A2 = { "Cross Examine (CX)", "Cross (CX)" };

		public const string					_DEFAULT_STRING_NAME_SESSION_LD_B = "Neg Constructive";
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_LD_B1 = { "Cross Examine (CX)", "Cross (CX)" };
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_LD_B2 = { "Negative (1NC)", "Neg (1NC)" };

		public const string					_DEFAULT_STRING_NAME_SESSION_LD_C = "Rebuttal";
		/// <summary>
		/// The short labels here are prefixed "1" and "2" to tell the two affirmative rebuttals
		/// apart.
		/// </summary>
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_LD_C1 = { "Affirmative (1AR)", "1 Aff (1AR)" };
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_LD_C2 = { "Negative (NR)", "Neg (NR)" };
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_LD_C3 = { "Affirmative #2 (2AR)", "2 Aff (2AR)" };

		/// <summary>
		/// The session name repeats the PF prep-time name, and its arrays hold the same single team
		/// labels.
		/// </summary>
		public const string					_DEFAULT_STRING_NAME_SESSION_LD_D = "Prep Time";
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_LD_D1 = { "Team 1" };
		public static readonly string[]		_DEFAULT_STRINGS_NAME_SPEAKER_LD_D2 = { "Team 2" };

	}
}
