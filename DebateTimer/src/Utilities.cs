/*
 * Static helpers that load embedded images and turn enum values into display text.
 */
using System;
using System.Linq;

using Xamarin.Forms;

namespace DebateTimer
{
   public class Utilities
   {
      public static ImageSource LoadImageFromResoure(string myFileName)
      {
         var myImage = (ImageSource)null;

         if (!string.IsNullOrWhiteSpace(myFileName))
         {
            var myDefaultNamespace = typeof(Utilities).Namespace;

            // The resource name is the namespace, the graphics folder and the file name joined
            // with dots, looked up in the assembly that contains CDebateTimerButton; a blank file
            // name returns null instead.
            myImage = ImageSource.FromResource(
               string.Format("{0}.{1}.{2}", myDefaultNamespace, Constants._DEFAULT_GRAPHICS_PATH_DIR_GRAPHICS, myFileName),
               typeof(CDebateTimerButton).Assembly);
         }

         return myImage;
      }

      public static string GetEnumDescription(Enum value)
      {
         var attribute = value.GetType()
         .GetField(value.ToString())
         .GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false)
         as System.ComponentModel.DescriptionAttribute[];
         // Falls back to the member's own name when it has no Description attribute.
         if (attribute != null && attribute.Any())
         {
            return attribute.First().Description;
         }

         return value.ToString();
      }
   }
}
