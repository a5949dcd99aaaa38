/*
 * Shows a ride's pickup and drop-off address lines and lets the user confirm or cancel them. Each
 * address bindable property has a change callback that routes the new value through the CLR
 * setter, and the setter writes it into a label. The two buttons each run a bound command, false
 * for cancel and true for confirm, then raise a matching event.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace BeltaFen.Core.Controls
{
    public partial class ConfirmRidePUDOControl : ContentView
	{
		public ConfirmRidePUDOControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Defaults to an empty string; the change callback is what keeps the label in step when a
		/// binding sets the value.
		/// </summary>
		public static readonly BindableProperty PUAddressLineProperty = BindableProperty.Create(nameof(PUAddressLine), typeof(string), typeof(ConfirmRidePUDOControl), defaultValue: "", defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnPUChanged);

		/// <summary>
		/// Bindings call SetValue directly, which skips the CLR setter, so this callback re-enters
		/// the setter to copy the text into PUAddressLineText. The setter's SetValue repeats the
		/// same value, which Xamarin.Forms treats as no change, so the callback does not run again.
		/// </summary>
		public static void OnPUChanged(BindableObject bindable, object oldValue, object newValue)
		{
			(bindable as ConfirmRidePUDOControl).PUAddressLine = (string)newValue;
		}

		public string PUAddressLine
		{
			get { return GetValue(PUAddressLineProperty) as string; ; }
			set
			{
                SetValue(PUAddressLineProperty, value);

				// Keeps the visible label equal to the stored value.
				PUAddressLineText.Text = value;
            }
		}

		public static readonly BindableProperty DOAddressLineProperty = BindableProperty.Create(nameof(DOAddressLine), typeof(string), typeof(ConfirmRidePUDOControl), defaultValue: "", defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnDOChanged); 

		/// <summary>
		/// Same routing as OnPUChanged, for the drop-off line and DOAddressLineText.
		/// </summary>
		public static void OnDOChanged(BindableObject bindable, object oldValue, object newValue)
		{
			(bindable as ConfirmRidePUDOControl).DOAddressLine = (string)newValue;
        }

		public string DOAddressLine
		{
            get { return GetValue(DOAddressLineProperty) as string; ; }
			set
			{
                SetValue(DOAddressLineProperty, value);

				DOAddressLineText.Text = value;
			}
		}

		public static readonly BindableProperty CancelPUDOCommandProperty = BindableProperty.Create(nameof(CancelPUDOCommand), typeof(ICommand), typeof(ConfirmRidePUDOControl), defaultValue: null, defaultBindingMode: BindingMode.OneWay);

		public ICommand CancelPUDOCommand
		{
			get { return (ICommand)GetValue(CancelPUDOCommandProperty); }
			set { SetValue(CancelPUDOCommandProperty, value); }
		}

		public static readonly BindableProperty ConfirmPUDOCommandProperty = BindableProperty.Create(nameof(ConfirmPUDOCommand), typeof(ICommand), typeof(ConfirmRidePUDOControl), defaultValue: null, defaultBindingMode: BindingMode.OneWay);

		public ICommand ConfirmPUDOCommand
		{
			get { return (ICommand)GetValue(ConfirmPUDOCommandProperty); }
			set { SetValue(ConfirmPUDOCommandProperty, value); }
		}

		public event EventHandler<EventArgs> CancelPUDOClicked;

		private void Cancel_PUDO_Clicked(object sender, EventArgs e)
		{     
			// The command runs before the event; false marks cancel, and Execute is called without
			// asking CanExecute.
			CancelPUDOCommand?.Execute(false);
			CancelPUDOClicked?.Invoke(this, e);
		}

		public event EventHandler<EventArgs> ConfirmPUDOClicked;

		private void Confirm_PUDO_Clicked(object sender, EventArgs e)
		{
			// True marks confirm, then ConfirmPUDOClicked is raised.
			ConfirmPUDOCommand?.Execute(true);
			ConfirmPUDOClicked?.Invoke(this, e);
		}
	}
}
