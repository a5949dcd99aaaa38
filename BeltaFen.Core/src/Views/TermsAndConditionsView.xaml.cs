/*
 * Shows the terms screen, sliding its title in on each appearance and animating the accept button
 * away before passing the choice to the view model.
 */
using System;
using System.Threading.Tasks;
using BeltaFen.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsAndConditionsView : ContentPage
    {
        public TermsAndConditionsView()
        {
            InitializeComponent();
            // This move is not awaited; it puts the title off-screen to the left so the bounce in
            // OnAppearing slides it in from there.
            TitleLabel.TranslateTo(-1000, 0, 250);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Animate();
        }

        private async void Animate()
        {
            await TitleLabel.TranslateTo(0, 0, 1000, Easing.BounceOut);
        }

        private async void Handle_Clicked(object sender, EventArgs e)
        {
            Indicator.IsVisible = true;
            var button = (Button)sender;
            await button.TranslateTo(10, 0, 500, Easing.CubicInOut);
            // The cancel button fades while the tapped button slides off. OnAccept runs only after
            // all three animations finish, and it receives the tapped button.
            await Task.WhenAll(
                        CancelButton.FadeTo(0, 250),
                        button.TranslateTo(-2000, 0, 1000, Easing.CubicInOut),
                        button.FadeTo(0, 700, Easing.CubicInOut)
                );
            (BindingContext as TermsAndConditionsViewModel).OnAccept(sender);
        }
    }
}
