/*
 * Shows quit and update buttons. Each click runs its bindable command if one is set, then raises
 * the matching event, so a host can react through binding, an event handler or both.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Controls
{
    public partial class MinimumVersionEnforcementControl : ContentView
    {
        public MinimumVersionEnforcementControl()
        {
            InitializeComponent();
        }

        public static readonly BindableProperty QuitAppCommandProperty = BindableProperty.Create(propertyName: nameof(QuitAppCommandProperty), returnType: typeof(ICommand), declaringType: typeof(MinimumVersionEnforcementControl), defaultValue: null);

        public ICommand QuitAppCommand
        {
            get { return (ICommand)GetValue(QuitAppCommandProperty); }
            set { SetValue(QuitAppCommandProperty, value); }
        }

        public static readonly BindableProperty UpdateAppCommandProperty =
        BindableProperty.Create(propertyName: nameof(UpdateAppCommandProperty),
            returnType: typeof(ICommand),
            declaringType: typeof(MinimumVersionEnforcementControl),
            defaultValue: null);

        public ICommand UpdateAppCommand
        {
            get { return (ICommand)GetValue(UpdateAppCommandProperty); }
            set { SetValue(UpdateAppCommandProperty, value); }
        }

        public event EventHandler<EventArgs> QuitAppClicked;

        private void QuitApp_Clicked(object sender, EventArgs e)
        {
            // false marks quit and true marks update, so one command bound to both properties can
            // tell the two buttons apart.
            QuitAppCommand?.Execute(false);
            QuitAppClicked?.Invoke(this, e);
        }

        public event EventHandler<EventArgs> UpdateAppClicked;
        private void UpdateApp_Clicked(object sender, EventArgs e)
        {
            // Same order as quit: the command runs first with true, then UpdateAppClicked is
            // raised with the button's own arguments.
            UpdateAppCommand?.Execute(true);
            UpdateAppClicked?.Invoke(this, e);
        }
    }
}
