using System;
using Xamarin.Forms;

namespace BeltaFen.Core.Controls
{
    public class CustomDateTimePicker : DatePicker
    {
        private DateTime cdt;

        public event EventHandler<DateTimePickerArgs> DTChanged;

        public DateTime DateTimeValue
        {
            get { return cdt; }
            set
            {
                // Fires on every set, even for an unchanged value. Dates the user picks never
                // reach cdt, so the getter returns only the last assigned value.
                cdt = Date = value;

                if (DTChanged != null)
                {
                    DTChanged(this, new DateTimePickerArgs(cdt));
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
