/*
 * Provides a picker that lists every speech type except Unknown, sorted by display name, and
 * converts the selection to and from the enum. The constructor builds the entry list before
 * binding it as the items source. Each entry's display text comes from the enum member's
 * description, and SelectedSpeechType reads or sets the underlying value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

using Braletia.Tools;

namespace DebateTimer
{
   public class CDebatePicker_Speech : Picker
   {
      protected List<PickerEntry> List { get; private set; } = new List<PickerEntry>();

      public CDebatePicker_Speech() : base()
      {
         // _Init replaces List with a new list, so it must run before ItemsSource is assigned;
         // otherwise the picker would bind to the empty initial list.
         _Init();
         ItemsSource = List;
         ItemDisplayBinding = new Binding("Name"); // Will bind to the 'Name' property of the 'PickerEntry' objects in the 'ItemSource'
      }

      private void _Init()
      {
         var myPickerEntries = new List<PickerEntry>();

         foreach(var mySpeechType in Enum.GetValues(typeof(eSpeechType)))
         {
            if ((eSpeechType)mySpeechType != eSpeechType.Unknown)
            {
               myPickerEntries.Add(new PickerEntry((eSpeechType)mySpeechType));
            }
         }

         // Sorting uses the description text, not the enum's declared order.
         this.List = myPickerEntries.AsEnumerable().OrderBy(x => x.Name).ToList();
      }

      public CSpeechDurations SelectedSpeechDurations
      {
         get
         {
            return CSpeechDurations.GetDurations(SelectedSpeechType);
         }
      }

      public eSpeechType SelectedSpeechType
      {
         get
         {
            var myReturn = eSpeechType.Unknown;

            try
            {
               // With nothing selected, SelectedItem is null and this line throws, so the getter
               // reports Unknown.
               myReturn = ((PickerEntry)this.SelectedItem).Type;
            }
            catch { } // Fail silently

            return myReturn;
         }

         set
         {
            // A type with no entry, such as Unknown, gives null here, and SelectedItem is then set
            // to null.
            var myNewItem = this.GetEntryByType(value);
            this.SelectedItem = myNewItem;
         }
      }

      protected PickerEntry GetEntryByType(eSpeechType myType)
      {
         PickerEntry myEntry = null;

         try
         {
            myEntry = this.List.AsEnumerable().Where(x => x.Type == myType).First();
         }
         catch { }// Fail silently

         return myEntry;
      }

      protected class PickerEntry
      {
         public string Name { get; private set; } 
         public eSpeechType Type { get; private set; }

         public PickerEntry(eSpeechType myType)
         {
            this.Type = myType;
            this.Name = Utilities.GetEnumDescription(myType);
         }
      }
   }
}
