/*
 * Runs the page that adds or edits one saved address on the user's account. InitializeAsync takes
 * the Address passed in, or makes a blank one, then fills the two validated text fields and works
 * out whether the address is home, work or a plain address. A search looks for places near the
 * device's last known location and puts the results in Addresses. Choosing a result geocodes it,
 * fills in missing street details and refreshes the fields. Save checks that the text matches a
 * chosen result, saves or updates the address and links it to the account; delete removes it.
 * _address is the shared state that all these steps change, and _id holds the identity the page
 * opened with.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.ViewModels.Base;
using System.Linq;
using BeltaFen.Core.Validations;
using BeltaFen.Core.Models;
using Xamarin.Forms;
using BeltaFen.Core.Extensions;
using Xamarin.Essentials;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Views;

namespace BeltaFen.Core.ViewModels
{
    public class EditAddressViewModel : ViewModelBase
    {
        private readonly ISystemSettingsDataService _systemSettingsDataService;
        private readonly ISettingsService _userSettingsService;
        private readonly IFindLocations _findLocations;
        private readonly IAddressService _addressService;
        private readonly ILocationService _locationService;
        private readonly IUserSettingsDataService _userSettingsDataService;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;

        /// <summary>
        /// Holds the int value of an AddressTypes member. It starts as plain Address, and
        /// SetupViewModel replaces it once the user settings load.
        /// </summary>
        private int _addressType = (int)AddressTypes.Address;
        private ValidatableObject<string> _friendlyName;
        private SettingsItem _setting;
        private Address _address;
        /// <summary>
        /// The Id of the address the page opened with, Guid.Empty when adding. It is put back after
        /// a search selection replaces _address and after a failed save.
        /// </summary>
        private Guid _id;
        private bool _isValid;
        private bool _showDelete;
        private ValidatableObject<string> _fullAddress;
        private ObservableCollection<Address> _addresses;
        private string _pageTitle = "Address";
        /// <summary>
        /// Sent only with analytics events. The constructor picks its value by platform.
        /// </summary>
        private string apiKey;
        /// <summary>
        /// Each search cancels the previous source before making a new one, so an older search
        /// still running is asked to stop.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        public EditAddressViewModel(IConnectionService connectionService,
            INavigationService navigationService,
            Contracts.Services.General.IDialogService dialogService,
            IAddressService addressService,
            ILocationService locationService,
            IUserSettingsDataService userSettingsDataService,
            ISystemSettingsDataService systemSettingsDataService,
            ISettingsService userSettingsService,
            IFirebaseAnalyticsService firebaseAnalyticsService) : base(connectionService, navigationService, dialogService)
        {
            _addressService = addressService;
            _locationService = locationService;
            _userSettingsDataService = userSettingsDataService;
            _systemSettingsDataService = systemSettingsDataService;
            _userSettingsService = userSettingsService;
            _firebaseAnalyticsService = firebaseAnalyticsService;

            // Comes from the Xamarin.Forms DependencyService rather than the constructor, so each
            // platform project must register an implementation.
            _findLocations = DependencyService.Get<IFindLocations>();

            var provider = Device.RuntimePlatform == Device.iOS ? "iOS" : "Android";
            apiKey = provider == "iOS" ? "iOS Maps used" : "YOUR_GOOGLE_MAPS_API_KEY";

            _fullAddress = new ValidatableObject<string>();
            _friendlyName = new ValidatableObject<string>();

            Addresses = new ObservableCollection<Address>();

            // Must run after the two ValidatableObject fields are created, because the rules are
            // added to those instances.
            AddValidations();
        }

        /// <summary>
        /// InitializeAsync does not await this async void method. The text fields fill at once, but
        /// AddressType changes only after the settings call returns.
        /// </summary>
        async void SetupViewModel()
        {
            FriendlyName.Value = _address.FriendlyName;
            FullAddress.Value = _address.AddressLine;
            _id = _address.Id;

            var userSettings = await _userSettingsDataService.GetUserSettingsAsync();

            // The Guid.Empty checks stop a new address from matching a home or work id that is
            // also empty. Home is tested first, so an Id that equals both HomeAddressId and
            // WorkAddressId becomes Home. An Id that matches neither becomes a plain Address.
            int type = (_address.Id != Guid.Empty && _address.Id == userSettings.HomeAddressId) ?
                    (int)AddressTypes.Home : (_address.Id != Guid.Empty && _address.Id == userSettings.WorkAddressId) ?
                    (int)AddressTypes.Work :
                    (int)AddressTypes.Address;

            AddressType = type;
        }

        /// <summary>
        /// Copies the edited fields back onto _address just before a save. AddressType is stored as
        /// the decimal text of its int value.
        /// </summary>
        void MapAddress()
        {
            _address.FullAddress = FullAddress.Value;
            _address.FriendlyName = FriendlyName.Value;
            _address.AddressType = this.AddressType.ToString();
        }

        public ICommand SaveCommand => new Command(() => OnSaveAddress());

        public ICommand DeleteCommand => new Command(() => OnDeleteAddress());

        public ICommand ValidateFriendlyNameCommand => new Command(() => ValidateFriendlyName());

        public ICommand ValidateFullAddressCommand => new Command(() => ValidateFullAddress());

        /// <summary>
        /// The search can run only while IsBusy is false, as read when the binding asks the
        /// command.
        /// </summary>
        public ICommand SearchAddressCommand => new Command(() => OnSearch(), () => CanSearch());

        private bool CanSearch()
        {
            return !IsBusy;
        }

        public ICommand SelectedAddressCommand => new Command(OnAddressSearchSelected);

        private async void OnSearch()
        {
            var radius = 25000;

            // The radius is read from the system setting each time a search starts.
            radius = await _systemSettingsDataService.GetSettingValueAsync<int>("NearbyPlacesService.DefaultRadius");

            Location location = null;

            // Any error from the location call is swallowed, and the search goes on with location
            // still null. The analytics event is sent only after the location call succeeds.
            try
            {
                // A phone that gives no location, as when permission is denied, leaves it null.
                location = await Geolocation.GetLastKnownLocationAsync();

                _firebaseAnalyticsService.SendMapsAPIEvent("Geolocation", "EditAddressVM_OnSearch", apiKey);
            }
            catch (Exception)
            {
            }

            if (cancellationTokenSource != null)
            {
                cancellationTokenSource.Cancel();
            }

            cancellationTokenSource = new CancellationTokenSource();

            // The handler removes itself when it first runs, so one subscription delivers one set
            // of results.
            _findLocations.UpdatedResults += FindLocations_UpdatedResults;

            // Without a location no search starts, and Addresses keeps its earlier contents.
            if (location != null)
            {
                _findLocations.FindAddress(FullAddress.Value, location.Latitude, location.Longitude, radius, AddressSearchType.Pickup, cancellationTokenSource);
            }
        }

        private void FindLocations_UpdatedResults(object sender, AddressSearchEventArgs e)
        {
            _findLocations.UpdatedResults -= FindLocations_UpdatedResults;

            // Replacing the whole collection raises the Addresses change, so the bound list shows
            // the new results.
            Addresses = e.SearchResults.ToObservableCollection();
        }

        private async void OnAddressSearchSelected(object obj)
        {
            IsBusy = true;

            // The argument is expected to be the selection event from the results list.
            // SelectedItem becomes the new _address.
            var eventArgs = obj as SelectedItemChangedEventArgs;

            // Selecting a result replaces _address but keeps the Id of the address the page was
            // opened with, so saving or deleting still acts on that address.
            _address = eventArgs.SelectedItem as Address;
            _address.Id = _id;

            try
            {
                // Latitude and longitude are set only when geocoding returns a result, and
                // FillInAddressDetails runs only in that case.
                var geocodeLocations = await Geocoding.GetLocationsAsync(_address.DisplayAddress);

                var geocodeLocation = geocodeLocations?.FirstOrDefault();

                if (geocodeLocation != null)
                {
                    _address.Latitude = geocodeLocation.Latitude;
                    _address.Longitude = geocodeLocation.Longitude;

                    _address = await FillInAddressDetails(_address);
                }

                // The inner catch keeps an analytics error from reaching the outer catch. Any
                // geocoding error leaves _address as the chosen search result.
                try
                {
                    _firebaseAnalyticsService.SendMapsAPIEvent("Geocoding", "EditAddressVM_OnAddressSearchSelected", apiKey);
                }
                catch (Exception)
                {
                }
            }
            catch
            {
            }

            // A FriendlyName the user already typed is kept. The name from the result fills the
            // field only when it is empty.
            FullAddress.Value = _address.AddressLine;

            if (!FriendlyName.Value.HasValue())
            {
                FriendlyName.Value = _address.FriendlyName;
            }

            // Validating here clears the "select an address" error once a list entry is chosen.
            // The field now holds that entry's AddressLine.
            ValidateFullAddress();

            IsBusy = false;
        }

        /// <summary>
        /// Fills in details only when StreetAddress is blank, and otherwise returns the address
        /// unchanged. It uses the first placemark from reverse geocoding. FeatureName becomes the
        /// friendly name unless it equals SubThoroughfare: a feature "12" with a house number "12"
        /// keeps the existing name.
        /// </summary>
        private async Task<Address> FillInAddressDetails(Address address)
        {
            if (string.IsNullOrWhiteSpace(address.StreetAddress))
            {
                var placemarks = await Geocoding.GetPlacemarksAsync(address.Latitude, address.Longitude);

                if (placemarks.Count() > 0)
                {
                    var placemark = placemarks.FirstOrDefault();

                    address.FriendlyName = placemark.FeatureName != placemark.SubThoroughfare ? placemark.FeatureName : address.FriendlyName;
                    address.FullAddress = placemark.FeatureName;
                    address.Latitude = (float)placemark.Location.Latitude;
                    address.Longitude = (float)placemark.Location.Longitude;
                    address.PlaceId = "";
                    address.StreetNumber = placemark.SubThoroughfare;
                    address.Street = placemark.Thoroughfare;
                    address.City = placemark.Locality;
                    address.State = placemark.AdminArea;
                    address.ZipCode = placemark.PostalCode;
                    address.Icon = "map-pin";
                }

                // This analytics event is sent even when no placemarks come back.
                try
                {
                    _firebaseAnalyticsService.SendMapsAPIEvent("Geocoding", "EditAddressVM_FillInAddressDetails", apiKey);
                }
                catch (Exception)
                {
                }

                return address;
            }
            else
            {
                return address;
            }
        }

        /// <summary>
        /// Shows the loading page, deletes the address and updates the account link with the plain
        /// Address type for this Id. It then announces the change, hides the loading page and goes
        /// back.
        /// </summary>
        private async void OnDeleteAddress()
        {
            IsBusy = true;

            DependencyService.Get<ILoadingPageService>().InitLoadingPage(new PleaseWaitPage());
            DependencyService.Get<ILoadingPageService>().ShowLoadingPage();

            var userSettings = await _userSettingsDataService.GetUserSettingsAsync();

            //Delete addresses
            await _addressService.DeleteAddress(_address.Id);
            await _addressService.UpdateAccountAddresses(userSettings.Id, _address.Id, ((int)AddressTypes.Address).ToString());

            IsBusy = false;
            // Other parts of the program subscribed to "UserSettingsChanged" from this view model
            // type react to the change, for example by reloading settings.
            MessagingCenter.Send(this, "UserSettingsChanged");
            DependencyService.Get<ILoadingPageService>().HideLoadingPage();
            await NavigationService.NavigateBackAsync();
        }

        private async void OnSaveAddress()
        {
            IsBusy = true;

            // IsValid is set true first, which clears the result of an earlier failed attempt. It
            // is set false only when validation fails.
            IsValid = true;

            if (Validate())
            {
                var response = string.Empty;

                DependencyService.Get<ILoadingPageService>().InitLoadingPage(new PleaseWaitPage());
                DependencyService.Get<ILoadingPageService>().ShowLoadingPage();

                var userSettings = await _userSettingsDataService.GetUserSettingsAsync();

                bool adding = false;

                //Maps new address values
                MapAddress();

                // A Guid.Empty Id marks a new address. It gets a new Guid and goes to SaveAddress;
                // an address that already has an Id goes to UpdateAddress.
                if (_address.Id == Guid.Empty)
                {
                    _address.Id = Guid.NewGuid();
                    adding = true;
                }

                var saveAddress = new SaveAddressRequest()
                {
                    Address = _address,
                    Id = _address.Id
                };

                if (adding)
                {
                    response = await _addressService.SaveAddress(saveAddress);
                }
                else
                {
                    response = await _addressService.UpdateAddress(saveAddress);
                }

                // The account's home, work or other link is updated only when the save or update
                // returns OK. Any other response keeps the edit on the page and says so.
                if (response == AddressResult.OK.ToString())
                {
                    await _addressService.UpdateAccountAddresses(userSettings.Id, saveAddress.Address.Id, saveAddress.Address.AddressType);
                    // Clearing the cache makes the next GetUserSettingsAsync read the new home and
                    // work ids.
                    await _userSettingsDataService.ClearCache();
                }
                else
                {
                    // Putting _id back returns a new address to Guid.Empty. A retry then makes a
                    // fresh Guid and adds the address again instead of updating it.
                    _address.Id = _id;
                    IsBusy = false;
                    DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                    await DialogService.ShowDialog("An error occured saving your address. Please try again.", "Save Error", "OK");
                    return;
                }

                MessagingCenter.Send(this, "UserSettingsChanged");
                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                await NavigationService.NavigateBackAsync();
            }
            else
            {
                IsValid = false;
            }

            IsBusy = false;
        }

        /// <summary>
        /// Each property raises OnPropertyChanged with its name as a literal string, so renaming a
        /// property means changing the string too.
        /// </summary>
        public int AddressType
        {
            get { return _addressType; }
            set
            {
                _addressType = value;
                OnPropertyChanged("AddressType");
            }
        }

        public ObservableCollection<Address> Addresses
        {
            get { return _addresses; }
            set
            {
                _addresses = value;
                OnPropertyChanged("Addresses");
            }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                _isValid = value;
                OnPropertyChanged("IsValid");
            }
        }

        public ValidatableObject<string> FriendlyName
        {
            get { return _friendlyName; }
            set
            {
                _friendlyName = value;
                OnPropertyChanged("FriendlyName");
            }
        }

        public ValidatableObject<string> FullAddress
        {
            get { return _fullAddress; }
            set
            {
                _fullAddress = value;
                OnPropertyChanged("FullAddress");
            }
        }

        public bool ShowDelete
        {
            get { return _showDelete; }
            set
            {
                _showDelete = value;
                OnPropertyChanged("ShowDelete");
            }
        }

        public string PageTitle
        {
            get { return _pageTitle; }
            set
            {
                _pageTitle = value;
                OnPropertyChanged("PageTitle");
            }
        }

        /// <summary>
        /// Both fields need non-empty text, and each rule supplies the message the page shows.
        /// </summary>
        private void AddValidations()
        {
            _fullAddress.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "A address is required."
            });

            _friendlyName.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "A name is required."
            });
        }

        /// <summary>
        /// When adding, the text must equal the AddressLine of one of the search results. When
        /// editing, it must equal the current _address line, which changes only when a result is
        /// chosen. For example, editing "1 Main St" and typing "2 Main St" without choosing from
        /// the list fails.
        /// </summary>
        private bool ValidateFullAddress()
        {
            _fullAddress.Validate();

            //Check that the address value entered matches a address in the list
            if (!ShowDelete && !Addresses.Any(a => a.AddressLine == FullAddress.Value) ||
                ShowDelete && _address.AddressLine != FullAddress.Value)
            {
                _fullAddress.Errors.Add("Please select an address from list below.");
                _fullAddress.IsValid = false;
            }

            return _fullAddress.IsValid;
        }

        private bool ValidateFriendlyName()
        {
            return _friendlyName.Validate();
        }

        /// <summary>
        /// &amp;&amp; stops at the first failure, so the friendly name is checked only when the
        /// address passes, and its errors may not show on that same save.
        /// </summary>
        private bool Validate()
        {
            return ValidateFullAddress() &&
                    ValidateFriendlyName();
        }

        /// <summary>
        /// Data that is not an Address is treated as null, which sets the page up for adding. The
        /// task returned is already complete and does not wait for SetupViewModel.
        /// </summary>
        public override Task InitializeAsync(object data)
        {
            _address = data as Address;

            //If no address supplied, setup page for adding
            if (_address == null)
            {
                PageTitle = "Add Address";
                ShowDelete = false;
                _address = new Address();
            }
            else
            {
                ShowDelete = true;
                PageTitle = "Edit Address";
            }

            SetupViewModel();

            return Task.FromResult(false);
        }
    }
}
