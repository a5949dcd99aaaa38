/*
 * Holds the state behind a ride-booking home screen and exposes it as bindable properties. That
 * state covers map pins and vehicles, pickup and dropoff addresses with their search results,
 * order and driver status, payment, tip and scheduling values. Each setter stores its field and
 * raises a change notification. Setters also raise the names of values derived from them, such as
 * PaymentText, PickupDateText and StartInfoCardSize. The constructor stores the injected services,
 * hooks display and connectivity changes, reads the distance unit setting, and creates the search,
 * vehicle-type and pin collections with collection synchronization so updates from other threads
 * pass through one lock. Commands are built on each read and forward to handler methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using static BeltaFen.Core.Controls.ChangeTipControl;
using BeltaFen.Core.Contracts.Models;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace BeltaFen.Core.ViewModels
{
    public partial class HomeViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Created in the constructor with collection synchronization registered. A collection
        /// assigned later through the Pins setter has no synchronization registered for it.
        /// </summary>
        private ObservableCollection<MapPin> _pins;
        /// <summary>
        /// Created here rather than in the constructor, so no collection synchronization is
        /// registered for it.
        /// </summary>
        private ObservableCollection<MapPin> _vehicles = new ObservableCollection<MapPin>();
        private bool _showLocateButton = true;
        private Address _pickupAddress = new Address();
        private Address _dropoffAddress = new Address();
        /// <summary>
        /// Initial prompt shown in the pickup field before any address is chosen.
        /// </summary>
        private string _pickupAddressText = "Search for a pickup address";
        private ObservableCollection<Address> _dropoffAddressSearchResults;
        private ObservableCollection<Address> _pickupAddressSearchResults;
        private ObservableCollection<VehicleType> _vehicleTypes;
        private bool _showAddressSelection = true;
        private bool _showBottomDrawer = true;
        private bool _showBookingetailsAnimation = true;
        private IVehicleDataService _vehicleDataService;
        private ILocationService _locationService;
        private IAddressService _addressService;
        private IUserSettingsDataService _userSettingsDataService;
        /// <summary>
        /// Request object kept for the life of the view model rather than created per order.
        /// </summary>
        private CreateOrderRequest orderRequest = new CreateOrderRequest();
        private ISystemSettingsDataService _systemSettingsDataService;
        private IOrderService _orderService;
        private Order _order = new Order();
        private string _questionLabel = "Where are we taking you today?";
        private string _greetingLabel = "Hi";
        private string _confirmationLocationText = "";
        /// <summary>
        /// Both order ids start as Guid.Empty until an order id is assigned.
        /// </summary>
        private Guid _orderId = Guid.Empty;
        private Guid _cancelledOrderId = Guid.Empty;
        private bool _showStartPin = true;
        private bool _showEndPin;
        private string _distanceFromUser = "";
        private IFareEstimatorService _fareEstimatorService;
        private ISettingsService _settingsService;
        private IDirectionDataService _directionDataService;
        private IPaymentSettingsService _paymentSettingsService;
        private ICreditCardDataService _creditCardDataService;
        private IEventTracker _eventTracker;
        private IFirebaseAnalyticsService _firebaseAnalyticsService;
        private IFindLocations _findLocations;
        private ClientPaymentSettings _paymentSettings;
        private bool _showMenuIcon;
        private string _driverName;
        private string _displayOrderId;
        private string _vehicleNumber;
        private string _myLocationText = "My Current Location";
        private UriImageSource _driverPhoto;
        private Location _userLocation;
        private Position _userPostion;
        private Position _vehiclePostion;
        private bool _showSearchResults;
        private bool _showStartInfoCard;
        private bool _showConfirmLocation;
        private string _orderStatusText = "";
        private string _orderStatusUnit = "";
        private string _dropoffAddressText;
        private bool _showServiceSelection;
        private bool _isServiceClient;
        private bool _showUserOnMap;
        private bool _showOrderStatus;
        private string _vehicleDetail;
        private string _registrationPlates;
        private bool _registrationExists;
        private bool _showCancel;
        private ObservableCollection<Address> _changeSearchResults;
        private object _destinationSelectedItem;
        private string _changeFromText;
        private string _changeToText;
        private object _changeSelectedItem;
        private bool _canChangeSearch;
        private bool _showOrderCancelButton;
        private string _driverMessageText;
        private bool _canMessageDriver;
        private bool _isUserSearching;
        private bool _showEstimateWarning;
        private bool _showPickupTriangle;
        /// <summary>
        /// Filled in the constructor from the "DistanceFormat" system setting.
        /// </summary>
        private DistanceFormat _distanceUnits;
        private string _notes;
        private string _paymentType;
        private bool _expandDrawer;
        private VehicleType _selectedVehicleType;
        private string _orderStatus;
        private ImageSource _poweredByImage;
        private string _distanceText;
        private string _durationText;
        private string _selectedSurchargeText;
        private string _selectedEstimateText;
        private string _selectedNameText;
        private int _selectedMaxNumberPassengers;
        private DateTime _pickupDate;
        private VehicleType _selectedVehicle;
        private bool _showAdditionalInfo;
        private string _locationCode;
        private PickupPoint _selectedpickupPoint;
        private bool _showVehicleSelection;
        private Service _selectedService;
        private int _zoomLevel;
        private ObservableCollection<Pin> _pinItems;
        private bool _showSkip;
        private  string _closestVehicleText;
        /// <summary>
        /// Separate cancellation sources are kept for pickup lookups, dropoff lookups, vehicle type
        /// loads and the selected vehicle, so cancelling one kind of work leaves the others
        /// running.
        /// </summary>
        private  CancellationTokenSource ctsPickup;
        private int _count = 0;
        private int _chargeTypeId;
        private bool _canUnpair;
        private bool _canChangeTp;
        private string _confirmationCOFText;
        private string _confirmationCOFTitle;
        private bool _showConfirmCOF;
        private bool _shownCOFConfirm;
        private CancellationTokenSource ctsDropoff;
        private OrderStatusDetail _orderStatusDetail;
        private bool _showTipSelection;
        private string _last4Digits;
        private List<AvailableVehicle> _availableVehicles;
        private CancellationTokenSource ctsVehcileTypes;
        private Address TempPickupAddress;
        private Address TempDropoffAddress;
        private bool _showConfirmPUDO;
        private bool _skipDOAdressSelected = false;
        private bool _showCancelledRideFeedback;
        private string _cancelledRideFeedbackComment;
        private bool _showMinimumAppVersion;
        private string _currentAppVersion;
        private string _middlewareAppVersion;
        private double _companyLatitude;
        private double _companyLongitude;
        private bool _useCompanyOverUserLocation;
        private INotificationManager notificationManager;
        /// <summary>
        /// These events start with no handlers, so each is null until a subscriber attaches and
        /// must be null-checked before it is raised.
        /// </summary>
        public event EventHandler<StatusChangedEventArgs> StatusChange;
        public event EventHandler<ErrorMessageEventArgs> ErrorMessage;
        public event EventHandler AddressChangeFocus;
        public event EventHandler<VisibleRegionChangedEventArgs> VisibleRegionChangedEvent;
        public event EventHandler<PullUpBottomDrawerEventArgs> PullUpDrawerEvent;
        /// <summary>
        /// Declared volatile so that a flag written on one thread is seen by reads on another
        /// without a lock. All three start false.
        /// </summary>
        private  volatile bool _checkForActiveOrdersTimerActive = false;
        private  volatile bool _orderStatusUpdaterTimerActive = false;
        private  volatile bool _loadVehiclesTimerActive = false;
        /// <summary>
        /// Both timestamps start at DateTime.MinValue until first assigned.
        /// </summary>
        private DateTime _lastAssignedETACheck;
        private DateTime _lastAvailableVehicleETACheck;
        private string apiKey;
        private bool _showStatusProgress;
        private CancellationTokenSource ctsSelectedVehicle;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, so
        /// handlers that touch bound state must allow for that.
        /// </summary>
        private System.Timers.Timer UnpairingTimer;
        /// <summary>
        /// Starts as an empty list rather than null, so it can be enumerated before anything is
        /// added.
        /// </summary>
        private List<Address> _popularAddresses = new List<Address>();
        /// <summary>
        /// Starts true, while the PUDO confirmation flag _showConfirmPUDO starts false.
        /// </summary>
        private bool _userConfirmedPUDO = true;
        private Dictionary<string, string> _serverSetting;
        private  double etaCoefficient = 0.08;
        private bool _showBookNow;
        private string _promoCode;
        private IAnalyticsManager _analyticsManager;
        private Thread refreshavailableVehiclesThread;

        #endregion


        #region Constructor

        /// <summary>
        /// Takes every data and platform service as a constructor argument. Connection, navigation
        /// and dialog services go to ViewModelBase, and the rest are kept in fields. Three more
        /// dependencies, IFindLocations, INotificationManager and the distance unit, are fetched
        /// inside the body rather than injected.
        /// </summary>
        public HomeViewModel(IConnectionService connectionService, INavigationService navigationService, IDialogService dialogService,
             IVehicleDataService vehicleDataService, ILocationService locationService, IAddressService addressService, IUserSettingsDataService userSettingsDataService,
            ISystemSettingsDataService systemSettingsDataService, IOrderService orderService,
             IDirectionDataService directionDataService, IFareEstimatorService fareEstimatorService,
            ISettingsService settingsService, IPaymentSettingsService paymentSettingsService, IFirebaseAnalyticsService firebaseAnalyticsService
            ,ICreditCardDataService creditCardDataService) : base(connectionService, navigationService, dialogService)
        {

            _vehicleDataService = vehicleDataService;
            _locationService = locationService;
            _addressService = addressService;
            _userSettingsDataService = userSettingsDataService;
            _systemSettingsDataService = systemSettingsDataService;
            _orderService = orderService;
            _fareEstimatorService = fareEstimatorService;
            _settingsService = settingsService;
            _directionDataService = directionDataService;
            _firebaseAnalyticsService = firebaseAnalyticsService;
            _creditCardDataService = creditCardDataService;
            _paymentSettingsService = paymentSettingsService;
            // Subscribes first and then calls the handler once directly with null sender and
            // arguments, so the current display state is applied immediately without waiting for a
            // change. The handler must therefore accept nulls.
            DeviceDisplay.MainDisplayInfoChanged += OnMainDisplayInfoChanged;
            this.OnMainDisplayInfoChanged(null, null);
            // Connectivity changes from Xamarin.Essentials are delivered to
            // Connectivity_ConnectivityChanged for as long as this instance stays subscribed.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
            // Assigned through the property so bindings are notified. This overrides the field's
            // initial value of true.
            ShowLocateButton = false;
            // DependencyService.Get resolves the platform implementation registered for the
            // interface, and returns null if none is registered.
            _findLocations = DependencyService.Get<IFindLocations>();
            // Read once here. A later change to the setting is not picked up by this instance.
            _distanceUnits = _systemSettingsDataService.GetSettingValue<DistanceFormat>("DistanceFormat");
            _vehicleTypes = new ObservableCollection<VehicleType>();
            // Registers each collection with Xamarin.Forms so the binding engine routes every
            // access through ObservableCollectionCallback. The context argument is null because
            // the lock object is the collection itself.
            BindingBase.EnableCollectionSynchronization(_vehicleTypes, null, ObservableCollectionCallback);
            _dropoffAddressSearchResults = new ObservableCollection<Address>();
            BindingBase.EnableCollectionSynchronization(_dropoffAddressSearchResults, null, ObservableCollectionCallback);
            _pickupAddressSearchResults = new ObservableCollection<Address>();
            BindingBase.EnableCollectionSynchronization(_pickupAddressSearchResults, null, ObservableCollectionCallback);
            _changeSearchResults = new ObservableCollection<Address>();
            BindingBase.EnableCollectionSynchronization(_changeSearchResults, null, ObservableCollectionCallback);
            _pins = new ObservableCollection<MapPin>();
            BindingBase.EnableCollectionSynchronization(_pins, null, ObservableCollectionCallback);
            // The notification manager is resolved from the platform container. A handler is
            // attached to NotificationReceived right away.
            notificationManager = DependencyService.Get<INotificationManager>();
            notificationManager.NotificationReceived += (sender, eventArgs) =>
            {
                // A direct cast, so event arguments of any other type throw InvalidCastException
                // inside the handler.
                var evtData = (NotificationEventArgs)eventArgs;
            };
            // Any runtime platform other than iOS is treated as Android here.
            var platform = Xamarin.Forms.Device.RuntimePlatform == Device.iOS ? Device.iOS : Device.Android;    
            // iOS gets one fixed string and every other platform gets the other. The value is
            // chosen once at construction.
            apiKey = (platform == Device.iOS) ? "iOS Maps used" : "YOUR_GOOGLE_API_KEY";            
        }

        /// <summary>
        /// Called by Xamarin.Forms whenever the binding engine reads or writes a registered
        /// collection. It runs the supplied access delegate while holding a lock on that collection
        /// instance. writeAccess is not examined, so reads and writes are serialized the same way.
        /// Background code that changes one of these collections must lock the same collection
        /// object for this exclusion to hold.
        /// </summary>
        private void ObservableCollectionCallback(IEnumerable collection, object context, Action accessMethod, bool writeAccess)
        {
            // Writes one console line for every access the binding engine makes.
            Console.WriteLine("Locking ===> " + collection.ToString());
            // `lock` ensures that only one thread access the collection at a time
            lock (collection)
            {
                // accessMethod is null-checked, so a call without a delegate only logs and locks.
                accessMethod?.Invoke();
            }
        }

        public bool ShowConfirmCOF
        {
            get { return _showConfirmCOF; }
            set
            {
                _showConfirmCOF = value;
                OnPropertyChanged("ShowConfirmCOF");
            }
        }


        public string ConfirmationCOFText
        {
            get { return _confirmationCOFText; }
            set
            {
                _confirmationCOFText = value;
                OnPropertyChanged("ConfirmationCOFText");
            }
        }

        public string ConfirmationCOFTitle
        {
            get { return _confirmationCOFTitle; }
            set
            {
                _confirmationCOFTitle = value;
                OnPropertyChanged("ConfirmationCOFTitle");
            }
        }


        public bool CanUnpair
        {
            get { return _canUnpair; }
            set
            {
                _canUnpair = value;
                OnPropertyChanged("CanUnpair");
            }
        }


        public bool CanChangeTip
        {
            get { return _canChangeTp; }
            set
            {
                _canChangeTp = value;
                OnPropertyChanged("CanChangeTip");
            }
        }

        /// <summary>
        /// Setting the charge type also raises PaymentText, because that text is looked up from
        /// this id and bindings would otherwise keep the old label.
        /// </summary>
        public int ChargeTypeId
        {
            get { return _chargeTypeId; }
            set
            {
                _chargeTypeId = value;
                OnPropertyChanged("ChargeTypeId");
                OnPropertyChanged("PaymentText");
            }
        }

        public string PaymentText
        {
            // Finds the ChargeTypes entry whose Id matches the stored id and returns its Display
            // text. It returns null when no entry matches, for example when the id is still 0 and
            // no type uses 0.
            get { return ChargeTypes.GetList().Where(x => x.Id == _chargeTypeId).FirstOrDefault()?.Display; }
        }

        public string Last4Digits
        {
            get { return _last4Digits; }
            set
            {
                _last4Digits = value;
                OnPropertyChanged("Last4Digits");
            }
        }

        public string PromoCode
        {
            get { return _promoCode; }
            set
            {
                _promoCode = value;
                OnPropertyChanged("PromoCode");
            }
        }

        /// <summary>
        /// Plain counter with change notification. Nothing in this class increments it.
        /// </summary>
        public int Count
        {
            get { return _count; }
            set
            {
                _count = value;
                OnPropertyChanged("Count");
            }
        }

        /// <summary>
        /// Compares PickupDate with the current time. A pickup ten minutes away or less, including
        /// any time in the past, reads "as soon as possible", so an unset PickupDate
        /// (DateTime.MinValue) also reads that way. For example, with the time now at 9:00, a
        /// pickup at 9:05 gives 5 minutes and "as soon as possible". A pickup at 9:15 gives 15
        /// minutes and is formatted as month name, two-digit day, year and 12-hour time with AM/PM.
        /// </summary>
        public string PickupDateText
        {
            get
            {
                // Evaluated only when a binding reads it. PickupDate's setter is the only place
                // that raises it, so the text does not change by itself as time passes.
                if ((PickupDate - DateTime.Now).TotalMinutes <= 10)
                {
                    return "as soon as possible";
                }

                return PickupDate.ToString("MMMM dd, yyyy h:mm tt");
            }
        }

        public DateTime PickupDate
        {
            get
            {
                return _pickupDate;
            }
            set
            {
                // Raises PickupDateText as well, because that text is derived from this value.
                _pickupDate = value;
                OnPropertyChanged("PickupDate");
                OnPropertyChanged("PickupDateText");
            }
        }

        /// <summary>
        /// Exposes only the calendar date for a date picker. The getter returns midnight of
        /// PickupDate.
        /// </summary>
        public DateTime DateValue
        {
            get { return PickupDate.Date; }
            set
            {

                // Rebuilds PickupDate with the new year, month and day but keeps the current hour,
                // minute and second. Milliseconds are dropped, and the result has
                // DateTimeKind.Unspecified. For example, moving a 14:30:00 pickup to another day
                // keeps 14:30:00.
                PickupDate = new DateTime(value.Year, value.Month, value.Day, this.PickupDate.Hour, this.PickupDate.Minute, this.PickupDate.Second);
            }
        }

        /// <summary>
        /// Exposes only the time of day for a time picker, paired with DateValue so that each
        /// picker edits half of PickupDate.
        /// </summary>
        public TimeSpan TimeValue
        {
            get { return PickupDate.TimeOfDay; }
            set
            {
                // Keeps the date from DateValue and takes hours, minutes and seconds from the
                // TimeSpan. TimeSpan.Hours is the hours component, so a span of 1 day 2 hours sets
                // 02:00 and the day part is ignored.
                PickupDate = new DateTime(DateValue.Year, DateValue.Month, DateValue.Day, value.Hours, value.Minutes, value.Seconds);
            }

        }

        public int ZoomLevel
        {
            get { return _zoomLevel; }
            set
            {
                _zoomLevel = value;
                OnPropertyChanged("ZoomLevel");
            }
        }

        public bool ShowVehicleSelection
        {
            get { return _showVehicleSelection; }
            set
            {
                _showVehicleSelection = value;
                OnPropertyChanged("ShowVehicleSelection");
            }
        }

        public bool ShowSkip
        {
            get { return _showSkip; }
            set
            {
                _showSkip = value;
                OnPropertyChanged("ShowSkip");
            }
        }

        public string ClosestVehicleText
        {
            get { return _closestVehicleText; }
            set
            {
                _closestVehicleText = value;
                OnPropertyChanged("ClosestVehicleText");
            }
        }

        public PickupPoint SelectedPickupPoint
        {
            get { return _selectedpickupPoint; }
            set
            {
                _selectedpickupPoint = value;
                OnPropertyChanged("SelectedPickupPoint");
            }
        }

        public string LocationCode
        {
            get { return _locationCode; }
            set
            {
                _locationCode = value;
                OnPropertyChanged("LocationCode");
            }
        }

        public bool ShowBookNow
        {
            get { return _showBookNow; }
            set
            {
                _showBookNow = value;
                OnPropertyChanged("ShowBookNow");
            }
        }

        public bool ShowAdditionalInfo
        {
            get { return _showAdditionalInfo; }
            set
            {
                _showAdditionalInfo = value;
                OnPropertyChanged("ShowAdditionalInfo");
            }
        }



        public string ConfirmationLocationText
        {
            get { return _confirmationLocationText; }
            set
            {
                _confirmationLocationText = value;
                OnPropertyChanged("ConfirmationLocationText");
            }
        }

        public bool ShowConfirmLocation
        {
            get { return _showConfirmLocation; }
            set
            {
                _showConfirmLocation = value;
                OnPropertyChanged("ShowConfirmLocation");
                // Also raises StartInfoCardSize so bindings recompute that size when the confirm
                // panel appears or disappears.
                OnPropertyChanged("StartInfoCardSize");
            }
        }

        public Order Order
        {
            get { return _order; }
            set
            {
                _order = value;
                OnPropertyChanged("Order");
            }
        }


        public OrderStatusDetail OrderStatusDetail
        {
            get { return _orderStatusDetail; }
            set
            {
                _orderStatusDetail = value;
                OnPropertyChanged("OrderStatusDetail");
            }
        }

        /// <summary>
        /// Reads the "BeltaFen.FutureBookingDelay" setting as a string. Any value other than
        /// exactly "0" produces the warning. A setting of "30", for example, gives "Future rides
        /// must be greater than 30 min from now". A setting of "0" gives an empty string.
        /// </summary>
        public string FutureBookingWarning
        {
            get
            {
                // The setting is fetched again when the message is built rather than reusing this
                // read. No setter here raises FutureBookingWarning, so bindings read it on demand.
                var isFutureBookingEnabled = _systemSettingsDataService.GetSettingValue<string>("BeltaFen.FutureBookingDelay") != "0";
                if (isFutureBookingEnabled)
                {
                    return "Future rides must be greater than " + _systemSettingsDataService.GetSettingValue<string>("BeltaFen.FutureBookingDelay") + " min from now";
                }

                return "";
            }
        }

        public string Notes
        {
            get { return _notes; }
            set
            {
                _notes = value;
                OnPropertyChanged("Notes");
            }
        }

        public string OrderStatusUnit
        {
            get { return _orderStatusUnit; }
            set
            {
                _orderStatusUnit = value;
                OnPropertyChanged("OrderStatusUnit");
            }
        }


        public DateTime MinDate
        {
            get
            {
                // DateTime.Now is already local time. The value is recomputed on every read, so a
                // bound picker's minimum reflects the moment it was last read.
                return DateTime.Now.ToLocalTime();
            }
        }

        public bool CanMessageDriver
        {
            get { return _canMessageDriver; }
            set
            {
                _canMessageDriver = value;
                OnPropertyChanged("CanMessageDriver");
            }
        }

        public string OrderStatusText
        {
            get { return _orderStatusText; }
            set
            {
                _orderStatusText = value;
                OnPropertyChanged("OrderStatusText");
            }
        }

        public ObservableCollection<Address> ChangeSearchResults
        {
            get { return _changeSearchResults; }
            set
            {
                _changeSearchResults = value;
                OnPropertyChanged("ChangeSearchResults");
            }
        }

        public string ChangeFromText
        {
            get
            {
                // The getter shortens the stored text for display, while the setter keeps it in
                // full. Text longer than 30 characters is cut to its first 30 and "..." is
                // appended. A 42-character address becomes 33 characters, a text of exactly 30 is
                // returned unchanged, and null returns an empty string.
                return _changeFromText != null ? _changeFromText.Substring(0, _changeFromText.Length > 30 ? 30 : _changeFromText.Length) + (_changeFromText.Length > 30 ? "..." : "") : "";
            }
            set
            {
                _changeFromText = value;
                OnPropertyChanged("ChangeFromText");
            }
        }

        public string ChangeToText
        {
            // Applies the same 30-character truncation as ChangeFromText to the destination text.
            get { return _changeToText != null ? _changeToText.Substring(0, _changeToText.Length > 30 ? 30 : _changeToText.Length) + (_changeToText.Length > 30 ? "..." : "") : ""; }
            set
            {
                _changeToText = value;
                OnPropertyChanged("ChangeToText");
            }
        }

        public object DestinationSelectedItem
        {
            get { return _destinationSelectedItem; }
            set
            {
                _destinationSelectedItem = value;
                OnPropertyChanged("DestinationSelectedItem");
            }
        }

        public object ChangeSelectedItem
        {
            get { return _changeSelectedItem; }
            set
            {
                _changeSelectedItem = value;
                OnPropertyChanged("ChangeSelectedItem");
            }
        }

        public bool ShowStartInfoCard
        {
            get { return _showStartInfoCard; }
            set
            {
                _showStartInfoCard = value;
                OnPropertyChanged("ShowStartInfoCard");
            }
        }

        public bool ShowSearchResults
        {
            get { return _showSearchResults; }
            set
            {
                _showSearchResults = value;
                OnPropertyChanged("ShowSearchResults");
                // Like ShowConfirmLocation, this also raises StartInfoCardSize, because showing
                // search results changes that size.
                OnPropertyChanged("StartInfoCardSize");
            }
        }

        public ImageSource PoweredByImage
        {
            get { return _poweredByImage; }
            set
            {
                _poweredByImage = value;
                OnPropertyChanged("PoweredByImage");
            }
        }

        public bool ShowStartPin
        {
            get { return _showStartPin; }
            set
            {
                _showStartPin = value;
                OnPropertyChanged("ShowStartPin");
            }
        }

        public bool ShowEndPin
        {
            get { return _showEndPin; }
            set
            {
                _showEndPin = value;
                OnPropertyChanged("ShowEndPin");
            }
        }

        public bool ShowAddressSelection
        {
            get { return _showAddressSelection; }
            set
            {
                _showAddressSelection = value;
                OnPropertyChanged("ShowAddressSelection");
            }
        }

        public ObservableCollection<MapPin> Pins
        {
            get { return _pins; }
            set
            {
                // Replacing the collection notifies bindings of the new reference. Synchronization
                // registered in the constructor stays with the old instance and does not carry
                // over.
                _pins = value;
                OnPropertyChanged("Pins");
            }
        }

        public ObservableCollection<MapPin> Vehicles
        {
            get { return _vehicles; }
            set
            {
                _vehicles = value;
                OnPropertyChanged("Vehicles");
            }
        }

        public ObservableCollection<Address> DropoffAddressSearchResults
        {
            get { return _dropoffAddressSearchResults; }
            set
            {
                _dropoffAddressSearchResults = value;
                OnPropertyChanged("DropoffAddressSearchResults");
            }
        }

        public ObservableCollection<Address> PickupAddressSearchResults
        {
            get { return _pickupAddressSearchResults; }
            set
            {
                _pickupAddressSearchResults = value;
                OnPropertyChanged("PickupAddressSearchResults");
            }
        }

        public VehicleType SelectedVehicle
        {
            get { return _selectedVehicle; }
            set
            {
                _selectedVehicle = value;
                OnPropertyChanged("SelectedVehicle");
            }
        }

        #endregion


        #region Properties

        /// <summary>
        /// Auto-properties with no change notification, so bindings are not told when they change.
        /// Initializing and UpdatingUserPostion can only be set from within this assembly.
        /// </summary>
        public OrderAddressType AddressType { get; set; }
        public bool Initializing { get; internal set; }
        public bool UpdatingUserPostion { get; internal set; }



        protected Application CurrentApplication
        {
            // Returns Application.Current at each read rather than caching it.
            get { return Xamarin.Forms.Application.Current; }
        }


        /// <summary>
        /// Each command getter builds a new Command on every read. A CanExecute change raised on
        /// one instance does not reach another instance that a view obtained separately.
        /// </summary>
        public ICommand OpenMenuCommand
        {
            get { return new Command(OnOpenMenu); }
        }

        public ICommand LocateUserCommand
        {
            get { return new Command(OnLocateUser); }
        }

        public ICommand ToggleChargeTypeCommand
        {
            // The toggle and promo commands use CanToggle as their can-execute predicate. The
            // predicate is evaluated when the binding first queries it and again only after
            // ChangeCanExecute on that same instance.
            get { return new Command(OnToggleChargeType, CanToggle); }
        }

        public ICommand TogglePromoCommand
        {
            get { return new Command(OnTogglePromo, CanToggle); }
        }

        public ICommand PickupSearchCommand
        {
            get
            {
                // The command parameter is ignored, and the handler takes no arguments.
                return new Command((obj) =>
                {
                    OnPickupSearch();
                });
            }
        }

        public ICommand DropoffSearchCommand
        {
            get
            {
                return new Command((obj) =>
                {
                    OnDropoffSearch();
                });
            }
        }

        public ICommand SelectedDropoffAddressCommand
        {
            get { return new Command(OnDropoffAddressSelected); }
        }

        public ICommand SelectedPickupAddressCommand
        {
            get { return new Command(OnPickupAddressSelected); }
        }

        public ICommand SelectedChangeAddressCommand
        {
            get { return new Command(OnChangeAddressSelected); }
        }

        public ICommand AddressCancelCommand
        {
            // Wraps the handler in a lambda with no parameter, so any command parameter is
            // discarded.
            get { return new Command(() => { OnAddressCancel(); }); }
        }

        public ICommand PickupLostFocusCommand
        {
            get { return new Command(OnPickupLostFocus); }
        }

        public ICommand PickupFocusedCommand
        {
            get { return new Command(OnPickupFocused); }
        }

        public ICommand ChangePickupSearchCommand
        {
            get
            {
                // Execution is gated by the CanChangeSearch() method. The _canChangeSearch field
                // is not read here.
                return new Command((obj) =>
                {
                    OnChangePickupSearch();
                }, (arg) =>
                {
                    return CanChangeSearch();
                });
            }
        }

        public ICommand ChangeDropoffSearchCommand
        {
            get
            {
                return new Command((obj) =>
                {
                    OnChangeDropoffSearch();
                }, (arg) =>
                {
                    return CanChangeSearch();
                });
            }
        }

        public ICommand ChangePickupFocusedCommand
        {
            get { return new Command(OnChangePickupFocused); }
        }

        public ICommand ChangeDropoffFocusedCommand
        {
            get { return new Command(OnChangeDropoffFocused); }
        }

        public ICommand SelectedVehicleCommand
        {
            get { return new Command(OnVehicleSelected); }
        }

        public ICommand VehicleCancelCommand
        {
            get { return new Command(OnVehicleSelectionCancell); }
        }

        public ICommand CreateOrderCommand
        {
            // CreateOrderCommand and ConfirmOrderCommand both run OrderRequest, so either binding
            // starts the same order request.
            get { return new Command(OrderRequest); }
        }

        public ICommand NextCommand
        {
            get { return new Command(GotoVehicleSelection); }
        }

        public ICommand OrderCancelCommad
        {
            get { return new Command(OnOrderCancel); }
        }

        public ICommand SchedulePickupCommand { get { return new Command(OnSchedule); } }
        public ICommand MessageDriverCommand { get { return new Command(OnMessageDriver); } }
        public ICommand UpdateChangeToAddressCommand { get { return new Command(OnUpdateChangeToAddress); } }
        public ICommand VehicleRefreshListCommand
        {
            get
            {
                // Command<object> hands the binding's command parameter to the handler as an
                // object.
                return new Command<object>(OnVehicleRefresh);
            }
        }

        public ICommand ConfirmOrderCommand
        {
            get
            {
                return new Command(OrderRequest);
            }
        }

        public ICommand ConfirmLocationCommand
        {
            get
            {
                return new Command<object>(OnConfirmLocation);
            }
        }

        public ICommand AdditionalInfoCommand
        {
            get
            {
                return new Command<object>(OnAdditionalInfo);
            }
        }

        public ICommand ChangeTipCommand
        {
            get
            {
                return new Command(OnChangeTip);
            }
        }


        public ICommand TipSelectionCommand
        {
            get
            {
                // Typed as Command<TipChangedEventArgs>, so the handler receives the parameter as
                // the tip control's event arguments.
                return new Command<TipChangedEventArgs>(OnTipSelection);
            }
        }

        public ICommand ConfirmPUDOCommand
        {
            get
            {
                // Confirming and cancelling the pickup/dropoff confirmation go to ConfirmPUDO and
                // CancelPUDO respectively.
                return new Command(ConfirmPUDO);
            }
        }


        public ICommand CancelPUDOCommand
        {
            get
            {
                return new Command(CancelPUDO);
            }
        }


        public ICommand UnpairCommand
        {
            get
            {
                return new Command(OnUnpair);
            }
        }

        public ICommand ConfirmCOFCommand
        {
            get
            {
                return new Command(OnConfirmCOF);
            }
        }

        public ICommand UpdateAppCommand
        {
            get
            {
                return new Command(UpdateApp);
            }
        }

        public ICommand QuitAppCommand
        {
            get
            {
                return new Command(QuitApp);
            }
        }


        #endregion

    }
}
