/*
 * Code-behind for a page that lists airlines in groups and filters them as the user types. The
 * constructor styles the enclosing navigation page and resolves the flight-stats data service. The
 * text-changed handler then either restores the view model's airline list or fetches airlines from
 * that service, filters, sorts and groups them.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Grouping = BeltaFen.Core.Models.Grouping<string, BeltaFen.Core.Models.FlightStats.Airline>;

namespace BeltaFen.Core.Views
{
    public partial class AirlineLookupView : ContentPage
    {
        private readonly IFlightStatsDataService _flightStatsDataService;

        public AirlineLookupView()
        {
            InitializeComponent();

            // In the designer the app's main page and container are not set up, so return before
            // using them.
            if (DesignMode.IsDesignModeEnabled)
            {
                return;
            }

            // Expects MainPage to be a MasterDetailPage whose Detail is a NavigationPage;
            // otherwise navPage is null and the next line throws.
            var navPage = (Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage;
            navPage.BackgroundColor = Color.FromHex("#1b335f");
            navPage.BarTextColor = Color.FromHex("#000000");

            switch (DeviceInfo.Platform.ToString())
            {
                case "iOS":
                    navPage.BarBackgroundColor = Color.FromHex("#1b335f");
                    break;
                default:
                    navPage.BarBackgroundColor = Color.FromHex("#1b335f");
                    break;
            }

            NavigationPage.SetHasNavigationBar(this, true);

            _flightStatsDataService = AppContainer.Resolve<IFlightStatsDataService>();
        }

        public AirlineLookupViewModel ViewModel => BindingContext as AirlineLookupViewModel;

        async void SearchBar_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            GroupedView.BeginRefresh();

            // Empty or whitespace-only text restores the view model's full list without querying
            // the service.
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                GroupedView.ItemsSource = ViewModel.Airlines;
            }
            else
            {
                // Case-insensitive substring match, so "air" matches "Air Canada". Sorting by Name
                // before GroupBy keeps each NameSort group alphabetical.
                var searchList = (await _flightStatsDataService.GetAirlines()).Where(airline => airline.Name.ToLower().Contains(e.NewTextValue.ToLower())).OrderBy(airline => airline.Name).GroupBy(airline => airline.NameSort).Select(airlineGroup => new Grouping(airlineGroup.Key, airlineGroup));

                GroupedView.ItemsSource = new ObservableCollection<Grouping>(searchList);
            }

            // Runs after the awaited fetch, so the refresh indicator spans the whole search.
            GroupedView.EndRefresh();
        }
    }
}
