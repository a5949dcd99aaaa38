/*
 * Slides the login page's title label 1000 units left while the page is built, then bounces it
 * back to its layout position each time the page appears.
 */
using BeltaFen.Core.Behaviors;
using BeltaFen.Core.Effects;
using BeltaFen.Core.Utility;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginView : ContentPage
    {
        public LoginView()
        {
            InitializeComponent();

            // Previews skip the offset, so the title stays in place in the designer.
            if (DesignMode.IsDesignModeEnabled)
                return;

            TitleLabel.TranslateTo(-1000, 0, 250);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Animate();
        }

        async void Animate()
        {
            // Returning to translation 0,0 undoes the constructor's offset over 1000 ms.
            await TitleLabel.TranslateTo(0, 0, 1000, Easing.BounceOut);
        }
    }
}
