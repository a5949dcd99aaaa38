/*
 * Lets the user pick a pickup point for a location code. A change to LocationCode resolves the
 * pickup point data service from AppContainer and replaces PickupPoints with the points for that
 * code, which fills the picker. Done runs DoneCommand only when something is picked. Cancel only
 * raises Cancel_Clicked. Setting SelectedPickupPoint stores the value and raises
 * PickupPointChanged with the old and new points.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Models;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Controls
{
    public partial class PickupPointInfoControl : ContentView, INotifyPropertyChanged
    {
        public PickupPointInfoControl()
        {
            InitializeComponent();

            // These binding paths resolve against the picker's BindingContext, not against this
            // control's own properties.
            Picklist.Title = "Select a pickup point";
            Picklist.SetBinding(Picker.ItemsSourceProperty, "PickupPoints");
            Picklist.ItemDisplayBinding = new Binding("Name");
            Picklist.SetBinding(Picker.SelectedItemProperty, "SelectedPickupPoint");
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public static readonly BindableProperty DoneCommandProperty =
            BindableProperty.Create(nameof(DoneCommand), typeof(ICommand), typeof(PickupPointInfoControl), null);

        public ICommand DoneCommand
        {
            get { return (ICommand)GetValue(DoneCommandProperty); }
            set { SetValue(DoneCommandProperty, value); }
        }

        public static readonly BindableProperty CancelCommandProperty =
            BindableProperty.Create(nameof(CancelCommand), typeof(ICommand), typeof(PickupPointInfoControl), null);

        public ICommand CancelCommand
        {
            get { return (ICommand)GetValue(CancelCommandProperty); }
            set { SetValue(CancelCommandProperty, value); }
        }

        public event EventHandler<EventArgs> Cancel_Clicked;
        /// <summary>
        /// Cancel tells the page, which closes the choice; only Done runs DoneCommand.
        /// </summary>
        private void CancelledButton_Clicked(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(this, e);
        }

        private void DoneButton_Clicked(object sender, EventArgs e)
        {
            // With no selection, Done only vibrates and DoneCommand is not run. Otherwise the
            // command receives true.
            if (Picklist.SelectedItem == null)
            {
                Vibration.Vibrate();
                return;
            }

            DoneCommand?.Execute(true);
        }

        /// <summary>
        /// TwoWay by default. Every change of value, whether it comes from a binding or the setter
        /// below, reloads PickupPoints through OnLocationCodeChanged; setting the same code again
        /// does not reload.
        /// </summary>
        public static readonly BindableProperty LocationCodeProperty =
            BindableProperty.Create(propertyName: nameof(LocationCode), returnType: typeof(string),
                declaringType: typeof(PickupPointInfoControl),
                defaultValue: string.Empty, defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnLocationCodeChanged);

        private static void OnLocationCodeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PickupPointInfoControl)bindable;

            var code = (string)newValue;

            // The service is resolved on each change, and the result replaces PickupPoints as a
            // new collection rather than updating the old one.
            var pickupPoints = AppContainer.Resolve<IPickupPointDataService>().GetPickupPointsForCode(code);

            control.PickupPoints = new ObservableCollection<PickupPoint>(pickupPoints);
        }

        string _locationCode;
        public string LocationCode
        {
            get { return (string)GetValue(LocationCodeProperty); }
            // Bindings write LocationCodeProperty through SetValue and skip this setter, so a new
            // code reaches the picker through OnLocationCodeChanged.
            set
            {
                _locationCode = value;
                SetValue(LocationCodeProperty, value);

                OnPropertyChanged(nameof(LocationCode));
            }
        }

        public static readonly BindableProperty SelectedPickupPointProperty =
            BindableProperty.Create(propertyName: nameof(SelectedPickupPoint), returnType: typeof(PickupPoint),
                declaringType: typeof(PickupPointInfoControl),
                defaultValue: null, defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnPickupPointChanged);

        private static void OnPickupPointChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }

        private ObservableCollection<PickupPoint> _pickupPoints;
        public ObservableCollection<PickupPoint> PickupPoints
        {
            get { return _pickupPoints; }
            set
            {
                _pickupPoints = value;

                Picklist.ItemsSource = _pickupPoints;

                OnPropertyChanged(nameof(PickupPoints));
            }
        }

        public PickupPoint SelectedPickupPoint
        {
            get
            {
                // The getter reads the picker's selection, while the setter writes
                // SelectedPickupPointProperty. The two stay in step only through the picker's
                // SelectedItem binding.
                return Picklist.SelectedItem as PickupPoint;
            }
            set
            {
                // The old value is read from the bindable property before SetValue. The event
                // fires on every set, even when the value is unchanged.
                var oldValue = (PickupPoint)GetValue(SelectedPickupPointProperty);

                SetValue(SelectedPickupPointProperty, value);

                OnValueChanged(new PickupPointChangedEventArgs(oldValue, value));
            }
        }

        public event EventHandler<PickupPointChangedEventArgs> PickupPointChanged;

        protected virtual void OnValueChanged(PickupPointChangedEventArgs e)
        {
            PickupPointChanged?.Invoke(this, e);
        }
    }

    /// <summary>
    /// Pairs the stored selection from before and after a set of SelectedPickupPoint; either may be
    /// null.
    /// </summary>
    public class PickupPointChangedEventArgs
    {
        public PickupPoint OldValue { get; set; }
        public PickupPoint NewValue { get; set; }

        public PickupPointChangedEventArgs(PickupPoint oldValue, PickupPoint newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
