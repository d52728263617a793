/*
 * Supplies data sources for pickers. One model lists 0 to 59 for minutes and for seconds; the
 * other lists each speech type except Unknown, sorted by display name. Both implement
 * INotifyPropertyChanged, but their lists are filled only in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using System.ComponentModel;


namespace DebateTimer
{
    public class RootPickerModel_Time: INotifyPropertyChanged
    {
        public List<PickerItem> ListOfMinutes { get; private set; } = new List<PickerItem>();

        public List<PickerItem> ListOfSeconds { get; private set; } = new List<PickerItem>();

        public RootPickerModel_Time ()
        {
            // Each list gets 60 items with values 0 through 59. Every label holds only the unit
            // text, not the number.
            for (int i = 0; i < 60; i++)
            {
                ListOfMinutes.Add(new PickerItem(i, $"min  "));
                ListOfSeconds.Add(new PickerItem(i, $"sec  "));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var changed = PropertyChanged;
            if (changed != null)
            {
                changed(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }

    public class RootPickerModel_SpeechType : INotifyPropertyChanged
    {
        public List<PickerItem> SpeechTypes { get; private set; } = new List<PickerItem>();

        public RootPickerModel_SpeechType()
        {
            List<PickerItem> toSort = new List<PickerItem>();
            // Enum.GetValues returns each defined value, so aliased enum values would each produce
            // an entry.
            foreach (eSpeechType type in Enum.GetValues(typeof(eSpeechType)))
            {
                if (type != eSpeechType.Unknown)
                {
                    toSort.Add(new PickerItem((int)type, CSpeechProcess.GetSpeechNameFromType(type)));
                }
            }

            // Sorts alphabetically by display name rather than by enum value; items with equal
            // names keep their enum order.
            this.SpeechTypes = toSort.AsEnumerable().OrderBy(x => x.Name).ToList();

        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var changed = PropertyChanged;
            if (changed != null)
            {
                changed(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }

}
