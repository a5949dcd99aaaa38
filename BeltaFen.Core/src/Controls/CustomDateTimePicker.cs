using System;
using Xamarin.Forms;

namespace BeltaFen.Core.Controls
{
    public class CustomDateTimePicker : DatePicker
    {
        private DateTime _dateTimeValue;

        public CustomDateTimePicker()
        {
            // A day the user picks becomes the value, as one set in code does.
            DateSelected += (sender, e) =>
            {
                if (e.NewDate != _dateTimeValue.Date)
                {
                    DateTimeValue = e.NewDate;
                }
            };
        }

        public event EventHandler<DateTimePickerArgs> DTChanged;

        public DateTime DateTimeValue
        {
            get { return _dateTimeValue; }
            set
            {
                // Fires on every set, even for an unchanged value.
                _dateTimeValue = Date = value;

                if (DTChanged != null)
                {
                    DTChanged(this, new DateTimePickerArgs(_dateTimeValue));
                }
            }
        }

    }

    public class DateTimePickerArgs : EventArgs
    {
        private DateTime dt;

        public DateTimePickerArgs(DateTime NewDT)
        {
            dt = NewDT;
        }

        public DateTime DT
        {
            get { return dt; }
        }
    }
}
