/*
 * Speech event types, each named member carrying a DescriptionAttribute with its display text;
 * Unknown has none.
 */
using System.ComponentModel;

namespace DebateTimer
{
   public enum eSpeechType
   {
      /// <summary>
      /// Zero is the enum default, so an unset field reads as Unknown.
      /// </summary>
      Unknown = 0,

      /// <summary>
      /// Values are explicit, so stored numbers stay fixed if members are reordered.
      /// </summary>
      [Description("Commentary")]
      Commentary = 1,

      [Description("Declamation")]
      Declamation = 2,

      /// <summary>
      /// Description adds spaces the member name lacks: DramaticInterpretation shows as "Dramatic
      /// Interpretation".
      /// </summary>
      [Description("Dramatic Interpretation")]
      DramaticInterpretation = 3,

      [Description("Duo Interpretation")]
      DuoInterpretation = 4,

      [Description("Expository")]
      Expository = 5,

      [Description("Humorous Interpretation")]
      HumorousInterpretation = 6,

      [Description("Impromptu")]
      Impromptu = 7,

      [Description("Informative")]
      Informative = 8,

      [Description("Extemporaneous")]
      Extemporaneous = 9,

      [Description("Original Oratory")]
      OriginalOratory = 10,

      [Description("Poetry")]
      Poetry = 11,

      [Description("Program Oral Interpretation")]
      ProgramOralInterpretation = 12,

      [Description("Prose")]
      Prose = 13,

      [Description("Storytelling")]
      StoryTelling = 14
   }
}
