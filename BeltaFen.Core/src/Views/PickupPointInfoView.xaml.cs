/*
 * Builds the pickup point info page and, outside the designer, restyles the NavigationPage hosting
 * the app's detail content, so the colours set here stay on that shared NavigationPage.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace BeltaFen.Core.Views
{
    public partial class PickupPointInfoView : ContentPage
    {
        public PickupPointInfoView()
        {
            InitializeComponent();
            // In design mode the navigation styling below is skipped, so the previewer only
            // renders the XAML.
            if (DesignMode.IsDesignModeEnabled)
                return;
            // Requires the main page to be a MasterDetailPage whose Detail is a NavigationPage;
            // any other layout leaves the cast null and the next line throws.
            var nav = (Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage;
            nav.BackgroundColor = Color.FromHex("#1b335f");
            nav.BarTextColor = Color.FromHex("#000000");
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                nav.BarBackgroundColor = Color.FromHex("#1b335f");
            }
            else
            {
                nav.BarBackgroundColor = Color.FromHex("#1b335f");
            }

            NavigationPage.SetHasNavigationBar(this, true);
        }
    }
}
