/*
 * Animates a registration page each time it appears: the title slides in from off-screen with a
 * bounce, then the hidden back button fades in.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationView : ContentPage
    {
        public RegistrationView()
        {
            InitializeComponent();

            if (DesignMode.IsDesignModeEnabled) return;

            // This is not awaited, so the title moves left over 250 ms while construction
            // continues.
            this.TitleLabel.TranslateTo(-1000, 0, 250);

            this.BackButton.Opacity = 0;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Animate();
        }
        async void Animate()
        {
            await this.TitleLabel.TranslateTo(0, 0, 1000, Easing.BounceOut);
            // The fade starts only after the one-second title slide finishes.
            await this.BackButton.FadeTo(1, 1000);
        }
    }
}
