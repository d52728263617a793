/*
 * Backs the settings store with the Xamarin.Forms application's property dictionary, and Save
 * persists that dictionary by asking the application to save its properties.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Braletia.Tools.Settings;

using Xamarin.Essentials;
using Xamarin.Forms;

namespace DebateTimer
{
   public class CSettingsPropertiesSource_Xamarin : CSettingsPropertiesSource_XamarinBase
   {
      protected override IDictionary<string, object> AppProperties
      {
         get
         {
            return Xamarin.Forms.Application.Current.Properties;
         }
      }

      public override async Task Save()
      {
         await Xamarin.Forms.Application.Current.SavePropertiesAsync();
      }
   }
}
