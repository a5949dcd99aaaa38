/*
 * Gives the page an entrance animation: the constructor parks the title off-screen and hides the
 * back button, and each appearance slides the title in, then fades the button in.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordView : ContentPage
    {
        public ForgotPasswordView()
        {
            InitializeComponent();

            // The designer preview skips the hiding, so it shows the finished layout.
            if (DesignMode.IsDesignModeEnabled)
            {
                return;
            }

            TitleLabel.TranslateTo(-1000, 0);
            BackButton.Opacity = 0;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Animate();
        }

        async void Animate()
        {
            await TitleLabel.TranslateTo(0, 0, length: 1000, easing: Easing.BounceOut);
            await BackButton.FadeTo(1, easing: Easing.Linear);
        }
    }
}
