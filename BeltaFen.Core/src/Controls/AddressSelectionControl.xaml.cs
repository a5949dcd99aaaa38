/*
 * Lets the user pick one Address from a picker and reports the choice through events. The
 * constructor binds the picker's items and selection to Addresses and SelectedAddress on the
 * inherited BindingContext. Done raises Done_Clicked with the picker's current item, or vibrates
 * when nothing is picked. Cancel only forwards its click as Cancel_Clicked. Assigning
 * SelectedAddress through its setter raises AddressChanged with the old and new values.
 */
using System;
using System.Collections.ObjectModel;
using BeltaFen.Core.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddressSelectionControl : ContentView, System.ComponentModel.INotifyPropertyChanged
    {
        public AddressSelectionControl()
        {
            InitializeComponent();

            Picklist.Title = "Select a location";
            // Each path resolves against the BindingContext the picker inherits, not against this
            // control's own bindable properties.
            Picklist.SetBinding(Picker.ItemsSourceProperty, "Addresses");
            // Each item is shown by its FriendlyName property.
            Picklist.ItemDisplayBinding = new Binding("FriendlyName");
            Picklist.SetBinding(Picker.SelectedItemProperty, "SelectedAddress");
        }

        public static readonly BindableProperty AddressesProperty = BindableProperty.Create(nameof(Addresses), typeof(ObservableCollection<Address>), typeof(ObservableCollection<Address>), defaultValue: null, BindingMode.OneWay);
        private ObservableCollection<Address> _addresses;

        public ObservableCollection<Address> Addresses
        {
            get => GetValue(AddressesProperty) as ObservableCollection<Address>;
            set
            {
                SetValue(AddressesProperty, value);

                // Besides storing the value, pushes the collection straight into the picker so it
                // shows without waiting for a binding.
                Picklist.ItemsSource = value;

                OnPropertyChanged(nameof(Addresses));
            }
        }

        public event EventHandler<EventArgs> Cancel_Clicked;

        private void CancelledButton_Clicked(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(this, e);
        }

        public event EventHandler<AddressChangedEventArgs> Done_Clicked;

        private void DoneButton_Clicked(object sender, EventArgs e)
        {
            // With no selection the device vibrates and no event is raised.
            if (Picklist.SelectedItem == null)
            {
                Vibration.Vibrate();
                return;
            }

            // Only the new value is known here, so OldValue is null.
            var args = new AddressChangedEventArgs(null, Picklist.SelectedItem as Address);

            Done_Clicked?.Invoke(this, args);
        }

        private static void OnAddressChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }

        public static readonly BindableProperty SelectedAddressProperty = BindableProperty.Create(nameof(SelectedAddress), typeof(Address), typeof(AddressSelectionControl), propertyChanged: OnAddressChanged, defaultBindingMode: BindingMode.TwoWay);

        public Address SelectedAddress
        {
            // Reads the picker's live selection, not the value stored in SelectedAddressProperty.
            get => Picklist.SelectedItem as Address;
            set
            {
                // Read before SetValue overwrites it, so the event can report both values.
                var oldValue = GetValue(SelectedAddressProperty) as Address;

                SetValue(SelectedAddressProperty, value);

                // A binding that sets SelectedAddressProperty calls SetValue directly and skips
                // this setter, so AddressChanged fires only for assignments made through this
                // property.
                OnValueChanged(new AddressChangedEventArgs(oldValue, value));
            }
        }

        public event EventHandler<AddressChangedEventArgs> AddressChanged;

        protected virtual void OnValueChanged(AddressChangedEventArgs e)
        {
            AddressChanged?.Invoke(this, e);
        }
    }

    /// <summary>
    /// Carries the address before and after a change; Done_Clicked always passes a null OldValue.
    /// </summary>
    public class AddressChangedEventArgs : EventArgs
    {
        public AddressChangedEventArgs(Address oldValue, Address newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public Address OldValue { get; set; }
        public Address NewValue { get; set; }
    }
}
