/*
 * Settings page that hides its navigation bar at runtime and passes its disappearing event, with
 * the sender, to the bound settings view model's command.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsView : ContentPage
    {
        public SettingsView()
        {
            InitializeComponent();

            // In the designer previewer, the constructor stops here, so the navigation bar stays
            // visible.
            if (DesignMode.IsDesignModeEnabled)
                return;

            NavigationPage.SetHasNavigationBar(this, false);
        }

        void Handle_Disappearing(object sender, System.EventArgs e)
        {
            (BindingContext as ViewModels.SettingsViewModel).DisappearingCommand.Execute(sender);
        }
    }
}
