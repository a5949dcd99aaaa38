/*
 * Prepares the home map screen when the view model starts. It first checks that reference settings
 * and location permission are available and starts a minimum app version check. It then follows an
 * active order, resumes an order passed in as data, or loads user and system settings and resets
 * the map. ResetMapScreen is the common reset path: it clears pins and booking state, re-reads the
 * device location and starts background threads that fetch active orders, promotions and
 * destination addresses. Payment helpers reconcile the user's stored charge type with what the
 * payment settings allow, sharing the lazily loaded _paymentSettings field.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading;

using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Essentials;

using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Repository;
using BeltaFen.Core.ViewCells;

using BeltaFen.Core.LocalIzation;

namespace BeltaFen.Core.ViewModels
{
    public partial class HomeViewModel : ViewModelBase
    {
        /// <summary>
        /// Runs its steps in a fixed order: reference data check, permission check, version check,
        /// then location and payment settings before any order logic, because the order branches
        /// read UserLocation, UserPosition and _paymentSettings. An exception inside the try block
        /// is only written to the console, so the remaining steps and the subscriptions after it
        /// are skipped, but Initializing is still cleared after the catch.
        /// </summary>
        public override async Task InitializeAsync(object data)
        {
            var referenceSettings = await _systemSettingsDataService.GetReferenceSettingsAsync();
            var noData = false;
            if (referenceSettings != null)
            {
                // Any one of the vehicle, payment or company lists being empty is treated the same
                // as receiving no settings at all.
                if ((referenceSettings.VehiclesList.Count == 0) || (referenceSettings.PaymentsList.Count == 0) || (referenceSettings.CompaniesList.Count == 0))
                {
                    noData = true;
                }
            }
            else
            {
                noData = true;
            }
            if (noData)
            {
                await DialogService.ShowDialog("Sorry it looks like there is a problem connecting to our service. Please try again later.", "Connection Error.", "OK");
                CloseApp();
            }

            Initializing = true;
            
            var isLocationAllowed = await CheckPermissions();

            if(!isLocationAllowed)
            {
                string indicateLocAllowText = "Sorry you need to allow location to use this application.";
                await DialogService.ShowDialog(indicateLocAllowText, "Connection Issue", "OK");
                CloseApp();
            }
            // Called without await because it is async void, so the version comparison completes
            // on its own while initialization continues; its only effect is on the minimum version
            // fields and ShowMinimumAppVersion.
            CheckMinimumAppVersionEnforcement();
            try
            {
                // The last known location can be null when the device has no cached fix;
                // UserPosition is then left unchanged.
                UserLocation = await Geolocation.GetLastKnownLocationAsync();
                _paymentSettings = await _paymentSettingsService.GetPaymentSettingsAsync();
                
                if (UserLocation != null)
                {
                    UserPosition = UserLocation.ToPostion();
                }

                VehicleTypes.Clear();

                var activeOrders = await _orderService.GetActiveOrderStatus();


                if (activeOrders != null && activeOrders.Count > 0)
                {
                    // The status is lowercased before comparison, so WOSSCHED and wossched both
                    // count. Orders with a null status are left out of both this count and the
                    // active order lookup below.
                    int schedRidesCount = activeOrders.Where(o => o.IBSStatusId != null && o.IBSStatusId.ToLower() == "wossched").Count();
                    if(schedRidesCount > 0)
                    {
                        Xamarin.Forms.MessagingCenter.Send(this, "RideScheduled", schedRidesCount);
                        Count = schedRidesCount;
                    }
                    // The first order with any other status is treated as the ride in progress and
                    // drives the status display. When only scheduled rides exist, the map is reset
                    // to the booking state instead.
                    var activeOrder = activeOrders.Where(o => o.IBSStatusId != null && o.IBSStatusId.ToLower() != "wossched").FirstOrDefault();
                    if (activeOrder != null)
                    {
                        
                        OrderStatusUpdater(activeOrder);
                    }
                    else
                    {
                        ResetMapScreen();
                    }
                    

                }
                else
                {
                    // A CreateOrderRequest passed in as data resumes that booking instead of
                    // showing a fresh screen; data of any other type becomes null through the as
                    // cast.
                    if (data != null)
                    {
                        orderRequest = (data as CreateOrderRequest);
                        ContinueOrder();
                    }
                    else
                    {
                        System.Console.WriteLine("Start get settings....");
                        var userSettings = await _userSettingsDataService.GetUserSettingsAsync();
                        _analyticsManager = DependencyService.Get<IAnalyticsManager>();
                        _analyticsManager.InitWithId("GOOGLE_ANALYTICS_TRACKING_ID", AppInfo.Name.Replace(' ', '_'), AppInfo.VersionString);

                        // The configured tracking id is read twice: once to test that it has a
                        // value and once to add it as a tracker.
                        if (_systemSettingsDataService.GetSettingValue<string>("GoogleAnalyticsTrackingId").HasValue())
                        {
                            _analyticsManager.AddTracker(_systemSettingsDataService.GetSettingValue<string>("GoogleAnalyticsTrackingId"));
                        }

                        _analyticsManager.TrackScreen(ScreenName.HomeScreen);
                       await CheckPaymentSettings(userSettings);
                       var useServiceMenu = await _systemSettingsDataService.GetSettingValueAsync<bool>("BeltaFen.UseServiceMenu");
                        
                        IsServiceClient = useServiceMenu;

                        bool showUserLocation = await _systemSettingsDataService.GetSettingValueAsync<bool>("ShowUserLocationOnMapBlueDot");

                        ShowUserOnMap = showUserLocation;

                        // Service clients see the service selection instead of the start info card
                        // and pickup triangle, so these flags are derived together from
                        // IsServiceClient.
                        ShowStartInfoCard = !IsServiceClient;
                        ShowPickupTriangle = ShowStartInfoCard && !ShowSearchResults;
                        ShowServiceSelection = IsServiceClient;
                        System.Console.WriteLine("end get settings....");
                        PoweredByImage = ImageSource.FromFile ("powered_by_google_on_white_hdpi.png");
                        await _orderService.CleanUpOldOrders();
                        ResetMapScreen();
                    }
                }


                // These subscriptions are made after every branch above, so they exist whenever
                // initialization reaches this point without an exception.
                MessagingCenter.Subscribe<EditSettingViewModel>(this, "UserSettingsChanged", (EditSettingViewModel) => OnUserSettingsChangedReceived());
                MessagingCenter.Subscribe<AirportInfoViewModel, string>(this, "OrderNotes", (sender, notes) => OnOrderNotesChange(notes));
                MessagingCenter.Subscribe<AirportInfoViewModel, string>(this, "AirlineOrderNotes", (sender, notes) => OnOrderNotesChange(notes));
                MessagingCenter.Subscribe<GenericRepository>(this, "Unauthorized", (sender) => OnUserUnauthorized());
                MessagingCenter.Subscribe<PromosViewModel, string>(this, "UsePromo", (PromosViewModel sender, string promoCode) => OnUsePromoCode(promoCode));
                MessagingCenter.Subscribe<PromoCell, string>(this, "UsePromo", (PromoCell sender, string promoCode) => OnUsePromoCode(promoCode));
                // On logout, any pending vehicle type request is cancelled and the available
                // vehicles refresh thread, if one was started, is interrupted.
                MessagingCenter.Subscribe<MenuViewModel>(this, "Logout", (MenuViewModel sender) => {
                    if (ctsVehcileTypes != null)
                    {
                        ctsVehcileTypes.Cancel();
                    }
                    if(refreshavailableVehiclesThread != null)
                    {
                        refreshavailableVehiclesThread.Interrupt();
                }
            });
                
                // A changed charge type resets the whole map screen, which also recomputes
                // ChargeTypeId through SetChargeType.
                MessagingCenter.Subscribe<EditPaymentSettingViewModel>(this, "ChargeTypeChanged", (EditPaymentSettingViewModel sender) => { ResetMapScreen(); });




            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            Initializing = false;


        }

        

        /// <summary>
        /// Relies on a platform ICloseApplication registered with DependencyService; when none is
        /// registered, the null-conditional call does nothing.
        /// </summary>
        public void CloseApp()
        {
            var closer = DependencyService.Get<ICloseApplication>();
            closer?.closeApplication();
        }

        /// <summary>
        /// Shows the upgrade prompt only when the server's minimum version is strictly newer than
        /// the installed one. For example, a minimum of 2.1 against an installed 2.0.5 compares the
        /// minor parts 1 and 0 and gives a positive outcome. Equal versions give 0 and leave the
        /// prompt hidden. Both strings must be in the dotted numeric form System.Version can parse.
        /// </summary>
        public async void CheckMinimumAppVersionEnforcement()
        {
            var appVersionValues = await _systemSettingsDataService.GetMinimumAppVersion();

            if (appVersionValues != null)
            {
                if (appVersionValues.MinimumRequiredAppVersion != null)
                {
                    IAppVersionProvider deviceVersion = DependencyService.Get<IAppVersionProvider>();
                    var currAppVersionNumber = deviceVersion.AppVersion();
                    Version minAppVersion = new Version(appVersionValues.MinimumRequiredAppVersion);
                    Version currAppVersion = new Version(currAppVersionNumber);

                    int outcome = minAppVersion.CompareTo(currAppVersion);

                    if (outcome > 0)
                    {
                        MiddlewareAppVersion = appVersionValues.MinimumRequiredAppVersion;
                        CurrentAppVersion = currAppVersionNumber;
                        ShowMinimumAppVersion = true;
                    }
                }
            }
        }

        /// <summary>
        /// Picks the store link setting by runtime platform: the Apple link on iOS and the Play
        /// link on every other platform.
        /// </summary>
        public async void OpenAppStore()
        {
            var link = "";
            if ((Device.RuntimePlatform) == Device.iOS)
            {
                link = await _systemSettingsDataService.GetSettingValueAsync<string>("Store.AppleLink");

            } else
            {
                link = await _systemSettingsDataService.GetSettingValueAsync<string>("Store.PlayLink");
            }
            await Browser.OpenAsync(link, BrowserLaunchMode.SystemPreferred);
        }

        /// <summary>
        /// Target of both UsePromo subscriptions, the one from PromosViewModel and the one from
        /// PromoCell.
        /// </summary>
        private void OnUsePromoCode(string promoCode)
        {
            PromoCode = promoCode;
        }

        /// <summary>
        /// Expects userSettings and its Settings to be non-null. When out-of-app payment is
        /// restricted and the user pays by card on file without a default card, a dialog is shown
        /// and the user is sent to settings. Separately, a card on file charge type is switched to
        /// payment in car on this in-memory object whenever pay in taxi is disabled.
        /// </summary>
        async Task CheckPaymentSettings(UserSettingsResponse userSettings)
        {
            if (_paymentSettings == null)
            {
                _paymentSettings = await _paymentSettingsService.GetPaymentSettingsAsync();
            }

            if (_paymentSettings.IsPaymentOutOfAppDisabled != OutOfAppPaymentDisabled.None)
            {
                if (userSettings.Settings.ChargeTypeId.HasValue && userSettings.Settings.ChargeTypeId.Value == ChargeTypes.CardOnFile.Id && userSettings.DefaultCreditCard == null)
                {
                    await DialogService.ShowDialog("Please register a credit card before proceeding.", "Payment Method", AppResources.OkButtonText);

                    await NavigationService.NavigateToAsync<SettingsViewModel>();
                }
            }

            if (!_paymentSettings.IsPayInTaxiEnabled && (userSettings.Settings.ChargeTypeId == ChargeTypes.CardOnFile.Id))
            {
                userSettings.Settings.ChargeTypeId = ChargeTypes.PaymentInCar.Id;
            }
        }

        /// <summary>
        /// Rebuilds the booking from orderRequest, which InitializeAsync sets from its data
        /// argument. The pickup pin moves to the request's coordinates, the drop-off fields take
        /// the request's drop-off address, and the vehicle selection panel is opened.
        /// </summary>
        async void ContinueOrder()
        {
            UserLocation = new Location(orderRequest.PickupAddress.Latitude, orderRequest.PickupAddress.Longitude);
            this.UserPosition = UserLocation.ToPostion();
            await SetAddress(MapPinType.Pickup, UserLocation);
            this.DropoffAddress = orderRequest.DropOffAddress;
            this.DropoffAddressText = orderRequest.DropOffAddress.FriendlyName;
            GotoVehicleSelection(null);
            this.DestinationSelectedItem = null;
            this.ChangeToText = orderRequest.DropOffAddress.FriendlyName;
            ShowVehicleSelection = true;
        }

        /// <summary>
        /// Returns the screen to an empty booking state. Cancelling ctsVehcileTypes first stops a
        /// pending vehicle type request before LoadVehicles starts a new one. Active orders,
        /// promotions and destination addresses are fetched on background threads, so the reset
        /// does not wait for them, while LoadVehicles runs on the calling thread. A fresh
        /// CreateOrderRequest is created near the end, replacing any order being resumed.
        /// </summary>
        public async void ResetMapScreen()
        {
            var userSettings = await _userSettingsDataService.GetUserSettingsAsync();
            if (ctsVehcileTypes != null)
            {
                ctsVehcileTypes.Cancel();
            }


            

            _shownCOFConfirm = false;

            await RemovePin(MapPinType.Pickup);
            await RemovePin(MapPinType.Destination);
            await SetupScreenText();

            ShowOrderStatus = false;
            ShowOrderCancelButton = false;
            ShowStartPin = ! IsServiceClient;
            ShowStartInfoCard = ! IsServiceClient;
            ShowServiceSelection = IsServiceClient;

            var useDestination = await _systemSettingsDataService.GetSettingValueAsync<bool>("DestinationIsRequired");
            ShowSkip = !useDestination;

            PickupDate = DateTime.Now;

            

            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                OnPropertyChanged("DateValue"); // push the datetime out to the ui
                OnPropertyChanged("TimeValue"); // push the datetime out to the ui
            }
            ShowSearchResults = false;
            // Computed after ShowSearchResults is cleared, so here it always equals
            // ShowStartInfoCard.
            ShowPickupTriangle = ShowStartInfoCard && !ShowSearchResults;
            ShowVehicleSelection = false;
            VehicleNumber = "";
            DriverName = "";
            DistanceFromUser = "";

            Notes = String.Empty;
            SelectedPickupPoint = null;
            DropoffAddress = null;
            DropoffAddressText = "";
            // Uses the user settings fetched at the top of this method, so a stored charge type
            // that the payment settings do not allow falls back to payment in car.
            ChargeTypeId = SetChargeType(userSettings);
            ShowStatusProgress = false;
            _distanceFromUser = "";
            AddressType = OrderAddressType.Pickup;

            // The pickup pin follows the device's last known location, which may be null, and the
            // destination pin is cleared.
            UserLocation = await Geolocation.GetLastKnownLocationAsync();
            await SetAddress(MapPinType.Pickup, UserLocation);
            await SetAddress(MapPinType.Destination, null);

            new Thread(new ThreadStart(CheckForActiveOrders)) { IsBackground = true }.Start();
            new Thread(new ThreadStart(UpdatePromos)) { IsBackground = true }.Start();
            System.Console.WriteLine("Step2 loading....");
            LoadVehicles();
            System.Console.WriteLine("Step3 loading....");
            new Thread(new ThreadStart(LoadDestinationAddresses)) { IsBackground = true }.Start();
            System.Console.WriteLine("Step4 loading....");

            orderRequest = new CreateOrderRequest();
            
            System.Console.WriteLine("Done map reset...");
            PullUpDrawerEvent?.Invoke(this, new PullUpBottomDrawerEventArgs() { pullUpDrawer = false });
            ShowBookingDetailsAnimation = true; // reset bottom drawer
        }

        /// <summary>
        /// Defaults to payment in car when there are no settings or no stored charge type. It then
        /// demotes card on file when pay in taxi is disabled, and account when charge account
        /// payment is disabled. For example, a stored card on file with IsPayInTaxiEnabled false
        /// returns the payment in car id. Payment settings are loaded synchronously here if no
        /// earlier call has filled _paymentSettings.
        /// </summary>
        int SetChargeType(UserSettingsResponse userSettings)
        {

            if (_paymentSettings == null)
            {
                _paymentSettings = _paymentSettingsService.GetPaymentSettings();
            }

            int chargeType = ChargeTypes.PaymentInCar.Id.Value;

            if (userSettings == null || userSettings.Settings == null || !userSettings.Settings.ChargeTypeId.HasValue)
            {
                chargeType = ChargeTypes.PaymentInCar.Id.Value;
            }
            else
            {
                chargeType = userSettings.Settings.ChargeTypeId.Value;
            }

            // fix up charge type if current one is not available.

            if ((chargeType == ChargeTypes.CardOnFile.Id && !_paymentSettings.IsPayInTaxiEnabled)
				  || (chargeType == ChargeTypes.Account.Id && _paymentSettings.IsChargeAccountPaymentEnabled == false))
            {
                chargeType = ChargeTypes.PaymentInCar.Id.Value;
            }

            return chargeType;
        }

        public async Task<bool> GetCompanyCenterMapPoint()
        {
            var companyLat = await _systemSettingsDataService.GetSettingValueAsync<string>("GeoLoc.DefaultLatitude");
            var companyLong = await _systemSettingsDataService.GetSettingValueAsync<string>("GeoLoc.DefaultLongitude");

            CompanyLatitude = companyLat.ToDouble();
            CompanyLongitude = companyLong.ToDouble();

            CalculateUserDistanceToMapCenter();
            return true;
        }

        /// <summary>
        /// Switches to the company point when the user is more than 50 km from it. If UserLocation
        /// is null or the calculation throws, kilometers stays at 0, so the user's location is
        /// kept.
        /// </summary>
        public async void CalculateUserDistanceToMapCenter()
        {
            double kilometers = 0;
            try
            {
                var lat = UserLocation.Latitude;
                var lon = UserLocation.Longitude;


                Location userLoc = new Location(UserLocation.Latitude, UserLocation.Longitude);

                Location companyLoc = new Location(CompanyLatitude, CompanyLongitude);

                kilometers = Location.CalculateDistance(userLoc, companyLoc, DistanceUnits.Kilometers);
            }
            catch (Exception e)
            {

            }
            if (kilometers > 50)
            {
                UseCompanyOverUserLocation = true;
            }
            else
            {
                UseCompanyOverUserLocation = false;
            }
        }



        /// <summary>
        /// Finds the available vehicle nearest the pickup address by straight-line distance and
        /// shows a rough minutes estimate. Because the search starts from 1000 km, a null or empty
        /// vehicle list leaves closestDistance above the 20 km cutoff, so the text becomes --. Any
        /// exception is swallowed and leaves the previous text in place.
        /// </summary>
        void UpdateNaiveETA()
        {
            AvailableVehicle closest = null;
            double closestDistance = 1000;
            try
            {
                _availableVehicles?.ForEach(v => {
                    if (closest == null)
                    {
                        closest = v;
                        closestDistance = Location.CalculateDistance(this.PickupAddress.Latitude, this.PickupAddress.Longitude, closest.Latitude, closest.Longitude, DistanceUnits.Kilometers);
                        return;
                    }
                    double vehicleDistance = Location.CalculateDistance(this.PickupAddress.Latitude, this.PickupAddress.Longitude, v.Latitude, v.Longitude, DistanceUnits.Kilometers);

                    if (vehicleDistance < closestDistance)
                    {
                        closest = v;
                        closestDistance = vehicleDistance;
                    }

                });


                if (closestDistance > 20)//closest means no car available.
                {
                    closest = null;
                }

                // Seconds derived from metres scaled by etaCoefficient and a further 1.25. For
                // example, 2 km with a coefficient of 0.1 gives 2 × 1000 × 0.1 × 1.25 = 250 s,
                // whose Minutes part 4 plus one is displayed as 05.
                var eta = closestDistance /* km*/ * 1000/* to get m*/ * etaCoefficient * 1.25;
                TimeSpan time = TimeSpan.FromSeconds(eta);


                Device.BeginInvokeOnMainThread(() =>
                {
                    // Set through the main thread dispatcher. Under 60 seconds displays 01;
                    // otherwise the TimeSpan Minutes part plus one is shown, formatted to two
                    // digits.
                    ClosestVehicleText = (closest == null) ? "--" : String.Format("{0:D2}", (eta < 60) ? 1 : time.Minutes + 1);
                });

            }
            catch (Exception e)
            {

            }
        }


        /// <summary>
        /// Delegates to the platform IDeviceInfo service registered with DependencyService.
        /// </summary>
        public string GetDeviceModel()
        {
            var deviceInfoIntance = DependencyService.Get<IDeviceInfo>();
            return deviceInfoIntance.DeviceModelName();
        }

        /// <summary>
        /// Runs on a background thread started by ResetMapScreen and publishes the promotion count
        /// as PromoChanged, sending 0 when the service returns null.
        /// </summary>
        async void UpdatePromos()
        {
            Console.WriteLine("Getting promos...");
            var ps = AppContainer.Resolve<IPromotionDataService>();
            var result = await ps?.GetPromotions();

            MessagingCenter.Send(this, "PromoChanged", result != null ? result.Count : 0);
        }

        /// <summary>
        /// Favourite addresses come first, followed by popular addresses. Popular addresses are
        /// fetched only while the cached _popularAddresses list is null or empty, and are reused on
        /// later resets. A new collection is assigned and its change is raised explicitly by name.
        /// </summary>
        async void LoadDestinationAddresses()
        {
            var addressList = await LoadAddresses();
            System.Console.WriteLine("Fav Addresses loaded");
            if (_popularAddresses == null || _popularAddresses.Count == 0)
            {
                _popularAddresses = await LoadPopularAddresses();
                System.Console.WriteLine("Pop Addresses loaded");
            }
            addressList.AddRange(_popularAddresses);

            DropoffAddressSearchResults = new ObservableCollection<Address>(addressList);
            OnPropertyChanged("DropoffAddressSearchResults");
        }

        /// <summary>
        /// Maps the charge type name to display text; null or an unknown name falls back to pay in
        /// car. ChargeTypeId is taken from the stored settings regardless of the argument.
        /// Last4Digits reads ending with followed by nothing when there is no default card, because
        /// concatenating a null string adds nothing.
        /// </summary>
        async Task SetPaymentText(string chargeType)
        {

            var userSettings = await _userSettingsDataService.GetUserSettingsAsync();

            ChargeTypeId = userSettings.Settings.ChargeTypeId.Value;
            Last4Digits = "ending with " + userSettings.DefaultCreditCard?.Last4Digits;

            if (chargeType != null)
            {
                switch (chargeType)
                {
                    case "PaymentInCar":
                        PaymentType = "Pay in vehicle";
                        break;
                    case "CardOnFile":

                        if (userSettings.DefaultCreditCard != null)
                        {
                            PaymentType = "Payment with " + userSettings.DefaultCreditCard.CreditCardCompany + " " + userSettings.DefaultCreditCard.Last4Digits + " ";
                            break;
                        }
                        PaymentType = "No card on file";
                        break;
                    case "ChargeAccount":
                        PaymentType = "Account " + userSettings.Settings.AccountNumber;
                        break;
                    default:
                        PaymentType = "Pay in car";
                        break;
                }
            }
            else
            {
                PaymentType = "Pay in car";
            }
        }

        /// <summary>
        /// Removes subscriptions by message name and sender type. Only these four are removed; the
        /// other subscriptions made in InitializeAsync stay registered.
        /// </summary>
        public Task UnregisterMessages()
        {
                MessagingCenter.Unsubscribe<EditSettingViewModel>(this, "UserSettingsChanged");
                MessagingCenter.Unsubscribe<EditSettingViewModel>(this, "PasswordChanged");
                MessagingCenter.Unsubscribe<AirportInfoViewModel, string>(this, "OrderNotes");
                MessagingCenter.Unsubscribe<GenericRepository>(this, "Unauthorized");
            

            return Task.CompletedTask;
        }
    }
}
