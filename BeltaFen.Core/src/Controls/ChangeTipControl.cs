/*
 * Lets the user choose a tip percentage from a fixed picker list and reports it as whole numbers.
 * Items are strings such as "15%", which the code turns into ints by stripping the percent sign.
 * OK sends the stored tip and the picked tip to OkCommand, then raises OkClicked. Cancel sends the
 * stored tip as both old and new, then raises CancelClicked. Assigning SelectedTip selects the
 * matching item and raises TipChanged.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Windows.Input;

namespace BeltaFen.Core.Controls
{
    public partial class ChangeTipControl : ContentView
    {
        public ChangeTipControl()
        {
            InitializeComponent();

            LoadPercentages();
        }

        /// <summary>
        /// Ten fixed strings, each an integer followed by "%", from 0% to 30%. SelectedTip can
        /// select an item only by building one of these exact strings.
        /// </summary>
        private void LoadPercentages()
        {
            Picklist.Items.Add("0%");
            Picklist.Items.Add("5%");
            Picklist.Items.Add("8%");
            Picklist.Items.Add("10%");
            Picklist.Items.Add("12%");
            Picklist.Items.Add("15%");
            Picklist.Items.Add("18%");
            Picklist.Items.Add("20%");
            Picklist.Items.Add("25%");
            Picklist.Items.Add("30%");
        }

        public static readonly BindableProperty OkCommandProperty = BindableProperty.Create(nameof(OkCommand), typeof(ICommand), typeof(ChangeTipControl), defaultValue: null, defaultBindingMode: BindingMode.OneWay);

        public ICommand OkCommand
        {
            get { return (ICommand)GetValue(OkCommandProperty); }
            set { SetValue(OkCommandProperty, value); }
        }

        public static readonly BindableProperty CancelCommandProperty = BindableProperty.Create(nameof(CancelCommand), typeof(ICommand), typeof(ChangeTipControl), defaultValue: null, defaultBindingMode: BindingMode.OneWay);

        public ICommand CancelCommand
        {
            get { return (ICommand)GetValue(CancelCommandProperty); }
            set { SetValue(CancelCommandProperty, value); }
        }

        public event EventHandler<EventArgs> CancelClicked;

        private void Cancelled_Clicked(object sender, EventArgs args)
        {          
            // Old and new are the same stored value, telling the command that the tip did not
            // change.
            var percentage = (int)GetValue(SelectedTipProperty);
            var tipArgs = new TipChangedEventArgs(percentage, percentage);

            CancelCommand?.Execute(tipArgs);

            CancelClicked?.Invoke(this, args);
        }

        public event EventHandler<EventArgs> OkClicked;

        private void Ok_Clicked(object sender, EventArgs e)
        {
            // With no selection the device vibrates and neither the command nor the event runs.
            if (Picklist.SelectedItem == null)
            {
                Vibration.Vibrate();
                return;
            }

            var percentage = Picklist.SelectedItem as string;

            // Old value is the stored tip; the new one is parsed from the picked item, e.g. stored
            // 10 and picked "18%" give TipChangedEventArgs(10, 18).
            var args = new TipChangedEventArgs((int)GetValue(SelectedTipProperty), Convert.ToInt32(percentage.Replace("%", "")));

            OkCommand?.Execute(args);

            OkClicked?.Invoke(this, e);
        }

        public static readonly BindableProperty SelectedTipProperty = BindableProperty.Create(nameof(SelectedTip), typeof(int), typeof(ChangeTipControl), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);

        public int SelectedTip
        {
            // Parses the picker's current item rather than reading the stored property.
            get => Convert.ToInt32((Picklist.SelectedItem as string).Replace("%", ""));
            set
            {
                // Read before SetValue overwrites it, so the event can report both values.
                int oldValue = (int)GetValue(SelectedTipProperty);

                SetValue(SelectedTipProperty, value);

                // Builds the item string from the number, e.g. 18 becomes "18%", which matches the
                // list entry.
                Picklist.SelectedItem = $"{value}%";

                // Only assignments through this setter raise TipChanged; a binding that calls
                // SetValue directly skips it.
                OnValueChanged(new TipChangedEventArgs(oldValue, value));
            }
        }

        public event EventHandler<TipChangedEventArgs> TipChanged;

        protected virtual void OnValueChanged(TipChangedEventArgs e)
        {
            TipChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Whole-number percentages before and after a tip change.
        /// </summary>
        public class TipChangedEventArgs : EventArgs
        {
            public TipChangedEventArgs(int oldValue, int newValue)
            {
                OldValue = oldValue;
                NewValue = newValue;
            }

            public int OldValue { get; set; }
            public int NewValue { get; set; }
        }
    }
}
