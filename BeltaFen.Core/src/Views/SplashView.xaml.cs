/*
 * Runs the splash screen. The constructor hides the welcome label, logo and Go button, and each
 * appearance starts a repeating one-second timer and fades them in. PerformGo is reached either by
 * a click on Go or by a timer tick once the platform check passes. It stops the timer, plays the
 * exit animation and then tells the view model to get started. The timer field is shared by the
 * appearance, tick and go paths.
 */
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Threading.Tasks;
using BeltaFen.Core.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplashView : ContentPage
    {
        private System.Timers.Timer TapTimer;

        public SplashView()
        {
            InitializeComponent();

            // In the designer the method returns before the opacities are set, so the elements
            // stay visible there.
            if (DesignMode.IsDesignModeEnabled) return;

            NavigationPage.SetHasNavigationBar(this, false);
            WelcomeLabel.Opacity = 0;
            Logo.Opacity = 0;
            Go.Opacity = 0;
        }

        public SplashViewModel ViewModel => BindingContext as SplashViewModel;

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.LocationWhenInUse);

            if (TapTimer != null && TapTimer.Enabled)
            {
                TapTimer.Stop();
            }
            // Any earlier timer was stopped above before being replaced, so only the new one keeps
            // ticking.
            TapTimer = new System.Timers.Timer(1000);
            TapTimer.Elapsed += PerformGoTimer;
            TapTimer.AutoReset = true;
            TapTimer.Enabled = true;
            AnimateView();
        }

        private async void Go_Clicked(object sender, EventArgs e)
        {
            PerformGo();
        }

        private async void PerformGo()
        {
            Console.WriteLine("Go!!!");

            if (TapTimer != null && TapTimer.Enabled)
            {
                TapTimer.Stop();
            }

            //Animate the views
            await WelcomeLabel.FadeTo(0, 500);
            await Go.FadeTo(0, 500);
            await Logo.ScaleTo(0.5, 500, Easing.CubicInOut);
            // The logo grows to a hundred times its size while it fades out, so it fills the
            // screen as it disappears.
            await Task.WhenAll(
                    Logo.ScaleTo(100, 750, Easing.CubicInOut),
                    Logo.FadeTo(0, 500, Easing.CubicInOut)
                );

            ViewModel.OnGetStarted();
        }

        private async void PerformGoTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            var LocationStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.LocationWhenInUse);
            // Because && binds tighter than ||, iOS goes ahead at once, Android goes ahead only
            // once location permission is granted, and other platforms keep ticking.
            if (DeviceInfo.Platform == DevicePlatform.iOS || DeviceInfo.Platform == DevicePlatform.Android && LocationStatus == PermissionStatus.Granted)
            {
                if (TapTimer != null && TapTimer.Enabled)
                {
                    TapTimer.Stop();
                }
                // Elapsed runs off the UI thread, so the animations are started on the main
                // thread.
                Device.BeginInvokeOnMainThread(new Action(() =>
                {
                    PerformGo();
                }));
            }
        }

        public async void AnimateView()
        {
            await Task.WhenAny(
                WelcomeLabel.FadeTo(1, 1000),
                Logo.FadeTo(1, 1000)
                );

            await Task.WhenAny(
                PoweredByMK.FadeTo(0, 1000),
                Go.FadeTo(1, 1000)
                );
            System.Threading.Thread.Sleep(500);
        }
    }
}
