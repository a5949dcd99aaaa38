/*
 * Builds the XAML-compiled page and, outside design mode, recolors the navigation bar around it.
 */
using BeltaFen.Core.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScheduledRideDetailView : ContentPage
    {
        public ScheduledRideDetailView()
        {
            InitializeComponent();
            // Returning early in design mode keeps the shell lookups below from running in the
            // previewer.
            if (DesignMode.IsDesignModeEnabled)
                return;

            // Requires MainPage to be a MasterDetailPage whose Detail is a NavigationPage;
            // otherwise these casts yield null and the property sets throw.
            var masterDetailPage = Application.Current.MainPage as MasterDetailPage;
            var navigationPage = masterDetailPage.Detail as NavigationPage;
            navigationPage.BackgroundColor = Color.White;
            navigationPage.BarTextColor = Color.FromHex("#000000");
            navigationPage.BarBackgroundColor = Color.FromHex("#1b335f");

        }
    }
}
