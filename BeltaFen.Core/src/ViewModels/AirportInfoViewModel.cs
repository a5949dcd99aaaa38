/*
 * Collects airport pickup details (airline, flight number, pickup date and time, and pickup point)
 * and turns them into booking note text. InitializeAsync takes a PointOfInterest, keeps its order,
 * booking code and full address, sets the date and time to now, and loads pickup points for that
 * code. The airline is picked on AirlineLookupViewModel, whose "AirlineChanged" message,
 * subscribed in the constructor, sets Airline. OnBook asks the flight data service for the
 * terminal, builds the note text, sends it as "AirlineOrderNotes" and navigates back.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.LocalIzation;
using BeltaFen.Core.Models;
using BeltaFen.Core.Models.FlightStats;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    public class AirportInfoViewModel : ViewModelBase
    {
        private ObservableCollection<PickupPoint> _pickupPoints = new ObservableCollection<PickupPoint>();
        private ObservableCollection<Airline> _airlines = new ObservableCollection<Airline>();
        /// <summary>
        /// Starts as an empty Airline rather than null, so Airline.fs and Airline.Name can be read
        /// before the user picks one.
        /// </summary>
        private Airline _airline = new Airline();
        private CreateOrderRequest _orderRequest;
        private readonly IPickupPointDataService _pickupPointDataService;
        private readonly IFlightStatsDataService _flightStatsDataService;

        public ICommand LookupAirlineCommand => new Command(OnAirlineLookup);
        public ICommand BookCommand => new Command(OnBook);

        private string _locationBasedBookingCode;
        private string _fullAddress;

        private string _airlineCode;

        public PickupPoint SelectedPickupPoint
        {
            get => _selectedPickupPoint;
            set
            {
                _selectedPickupPoint = value;
                OnPropertyChanged(nameof(SelectedPickupPoint));
            }
        }

        public Airline Airline
        {
            get => _airline;
            set
            {
                _airline = value;
                // Setting Airline also copies its fs value into AirlineCode, so both bound
                // properties update together.
                AirlineCode = _airline.fs;
                OnPropertyChanged(nameof(Airline));
            }
        }
           
        public string AirlineCode
        {
            get => _airlineCode;
            set
            {
                _airlineCode = value;
                OnPropertyChanged(nameof(AirlineCode));
            }
        }
            
        private PickupPoint _selectedPickupPoint;
        private string _flightNumber;
        private TimeSpan _pickupTime;
        private DateTime _pickupDate;

        public string FlightNumber
        {
            get => _flightNumber;
            set
            {
                _flightNumber = value; 
                OnPropertyChanged(nameof(FlightNumber));
            }
        }

        public ObservableCollection<PickupPoint> PickupPoints
        {
            get => _pickupPoints;
            set
            {
                _pickupPoints = value;
                OnPropertyChanged(nameof(PickupPoints));
            }
        }
        public ObservableCollection<Airline> Airlines
        {
            get => _airlines;
            set
            {
                _airlines = value;
                OnPropertyChanged(nameof(Airlines));
            }
        }

        public TimeSpan PickupTime
        {
            get => _pickupTime;
            set
            {
                _pickupTime = value;
                OnPropertyChanged(nameof(PickupTime));
            }
        }
        public DateTime PickupDate
        {
            get => _pickupDate;
            set
            {
                _pickupDate = value;
                OnPropertyChanged(nameof(PickupDate));
            }
        }

        public AirportInfoViewModel(IConnectionService connectionService, INavigationService navigationService, IDialogService dialogService,
            IPickupPointDataService pickupPointDataService, IFlightStatsDataService flightStatsDataService)
            : base(connectionService, navigationService, dialogService)
        {
            _pickupPointDataService = pickupPointDataService;
            _flightStatsDataService = flightStatsDataService;

            // The subscription is made in the constructor, so it is already active before
            // InitializeAsync runs and before the user opens the airline lookup.
            InitializeMessenger();
        }
           
        private async void OnAirlineLookup(object obj)
        {
            // The current airline is passed as navigation data to the lookup page.
            await NavigationService.NavigateToAsync<AirlineLookupViewModel>(Airline);
        }

        private async void OnBook(object obj)
        {
            var sb = new StringBuilder();
            
            // With a null Note the comparison is false, so only a non-empty existing note is
            // copied, followed by a line break.
            if(_orderRequest.Note?.Length > 0)
            {
                sb.AppendLine(_orderRequest.Note);
            }
                
            // The request date takes the day from PickupDate and the hours and minutes from
            // PickupTime, with seconds set to zero. For example, a PickupTime of 14:35:50 becomes
            // 14:35:00 on the chosen day, in local time.
            var flightInformation = await _flightStatsDataService.GetFlightInformation(new FlightScheduleRequest
            {
                AirportId = _locationBasedBookingCode,
                CarrierCode = Airline.fs,
                Date = new DateTime(
                    PickupDate.Year,
                    PickupDate.Month,
                    PickupDate.Day,
                    PickupTime.Hours,
                    PickupTime.Minutes, 0, DateTimeKind.Local)
                , FlightNumber = FlightNumber
                , IsPickup = true
            });

            // "N/A" stays when no flight information comes back. When it does, its Terminal is
            // used as given.
            var terminal = "N/A";
            
            if (flightInformation != null)
                terminal = flightInformation.Terminal;
            
            // Format arguments, in order: the point's full address, the airline name, the flight
            // number and the pickup point name, which is null when no point is selected.
            sb.AppendFormat(AppResources.BookingAirportDetails, _fullAddress, Airline.Name, FlightNumber,SelectedPickupPoint?.Name);

            // The fee line is added only for a selected point with an AdditionalFee.
            if (SelectedPickupPoint != null && !string.IsNullOrEmpty(SelectedPickupPoint.AdditionalFee))
            {
                sb.AppendFormat(AppResources.BookingAirportDetailsFee, SelectedPickupPoint.AdditionalFee);
            }

            // The terminal text goes at the very end, after the details and any fee line.
            sb.Append(terminal);
            
            // The finished text is sent before navigating back, so the page that subscribes to
            // "AirlineOrderNotes" has it when it reappears.
            MessagingCenter.Send(this, "AirlineOrderNotes", sb.ToString());
            await NavigationService.NavigateBackAsync();
        }

        public void InitializeMessenger()
        {
            MessagingCenter.Subscribe<AirlineLookupViewModel, Airline>(this, "AirlineChanged", (sender, airline) =>
            {
                OnAirlineChange(airline);
            });
        }

        private void OnAirlineChange(Airline airline)
        {
            Airline = airline;
        }
            
        public override async Task InitializeAsync(object data)
        {
            var pointOfInterest = data as PointOfInterest;

            _orderRequest = pointOfInterest.Order;
            _locationBasedBookingCode = pointOfInterest.LocationBasedBookingCode;
            _fullAddress = pointOfInterest.FullAddress;
            
            // Date and time default to the current moment. The seconds in PickupTime are dropped
            // later when OnBook builds the request date.
            PickupDate = DateTime.Now;

            PickupTime = DateTime.Now.TimeOfDay;
            // Pickup points are read synchronously for the booking code taken from the point of
            // interest.
            PickupPoints =
                new ObservableCollection<PickupPoint>(
                    _pickupPointDataService.GetPickupPointsForCode(_locationBasedBookingCode));
        }
    }
}
