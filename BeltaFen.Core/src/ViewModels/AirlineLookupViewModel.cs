/*
 * Lets the user pick an airline from a list grouped by NameSort, then reports the choice and
 * returns to the previous page. InitializeAsync loads the airlines from the flight data service
 * and builds the groups. A selection sends an "AirlineChanged" message carrying the airline, which
 * AirportInfoViewModel subscribes to, and then navigates back.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;
using BeltaFen.Core.Models.FlightStats;
using BeltaFen.Core.ViewModels.Base;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    public class AirlineLookupViewModel : ViewModelBase
    {
        private readonly IFlightStatsDataService _flightStatsDataService;

        public ICommand SearchAirlinesCommand => new Command(OnSearch);
        public ICommand SelectedItemCommand => new Command(OnItemSelected);
        
        private ObservableCollection<Grouping<string, Airline>> _airlines;
        private Airline _airline;

        public AirlineLookupViewModel(IConnectionService connectionService, INavigationService navigationService, IDialogService dialogService,
            IFlightStatsDataService flightStatsDataService)
            : base(connectionService, navigationService, dialogService)
        {
            _flightStatsDataService = flightStatsDataService;
        }
        
        public ObservableCollection<Grouping<string, Airline>> Airlines
        {
            get => _airlines;
            set
            {
                _airlines = value; 
                OnPropertyChanged(nameof(Airlines));
            }
        }
        
        private async void OnItemSelected(object obj)
        {
            var e = obj as SelectedItemChangedEventArgs;
            // A null selection is ignored, for example when the list clears its selected item, so
            // no empty airline is sent.
            if (e.SelectedItem is null)
                return;
            
            _airline = (e.SelectedItem as Airline);
            MessagingCenter.Send(this, "AirlineChanged", _airline);
            
            await NavigationService.NavigateBackAsync();
        }

        private void OnSearch(object obj)
        {
            
        }
        
        public override async Task InitializeAsync(object data)
        {
            // The airline passed in is only kept in the field. It is replaced when the user makes
            // a selection.
            _airline = data as Airline;
            
            // Sorting by Name before GroupBy keeps that order inside each group. Groups appear in
            // the order of their first airline, because LINQ GroupBy keeps first-appearance order.
            var list = (await _flightStatsDataService.GetAirlines()).OrderBy(airline => airline.Name)
                .GroupBy(airline => airline.NameSort)
                .Select(airlineGroup => new Grouping<string, Airline>(airlineGroup.Key, airlineGroup));
            
            Airlines = new ObservableCollection<Grouping<string, Airline>>(list);
        }
    }
}
