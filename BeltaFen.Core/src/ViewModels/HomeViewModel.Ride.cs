/*
 * Holds the ride-booking state and command handlers for the home map screen. Bindable properties
 * carry the addresses, pickup prompts, selected vehicle and estimate, active order and driver
 * details, and the flags that show or hide each panel. Handlers move a booking from pickup
 * confirmation through vehicle selection, server validation, account questions and order creation,
 * then into trip actions such as tips, driver messages and unpairing. The request object
 * orderRequest is filled step by step and copied onto Order only after validation passes.
 * _orderId, set once an order is created, gates the trip actions.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PhoneNumbers;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using static BeltaFen.Core.Controls.ChangeTipControl;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace BeltaFen.Core.ViewModels
{
    public partial class HomeViewModel : ViewModelBase
    {
        public ObservableCollection<VehicleType> VehicleTypes
        {
            get => _vehicleTypes;
            set
            {
                _vehicleTypes = value;
                OnPropertyChanged();
            }
        }

        public string OrderStatus
        {
            get => _orderStatus;
            set
            {
                _orderStatus = value;
                OnPropertyChanged();
            }
        }

        public bool ShowMenuIcon
        {
            get => _showMenuIcon;
            set
            {
                _showMenuIcon = value;
                OnPropertyChanged();
            }
        }

        public bool ShowLocateButton
        {
            get => _showLocateButton;
            set
            {
                _showLocateButton = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Location from the device; setting it also starts a refresh of nearby vehicles.
        /// </summary>
        public Xamarin.Essentials.Location UserLocation
        {
            get
            {
                return _userLocation;
            }
            set
            {
                _userLocation = value;
                OnPropertyChanged();

                // Each assignment starts a new background thread running RefreshavailableVehicles,
                // so frequent location updates can run several refreshes at once. Marking the
                // thread as background keeps it from holding the process open on exit.
                System.Console.WriteLine("Refresh avaialble vehicles user location hit.");
                Thread refreshThread = new Thread(RefreshavailableVehicles);
                refreshThread.IsBackground = true;
                refreshThread.Start();
            }
        }

        /// <summary>
        /// Computed on each read from ShowSearchResults and ShowConfirmLocation, with no backing
        /// field. Android and other platforms differ only in the second component (0.28 against
        /// 0.8). The fourth component is 280 only while search results show without a location
        /// prompt, and 80 in every other combination.
        /// </summary>
        public Thickness StartInfoCardSize
        {
            get
            {
                if (!ShowSearchResults && !ShowConfirmLocation)
                {
                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        return new Thickness(0.5, 0.28, 280, 80);
                    }
                    else
                    {
                        return new Thickness(0.5, 0.8, 280, 80); ;
                    }

                }

                if (ShowSearchResults && !ShowConfirmLocation)
                {
                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        return new Thickness(0.5, 0.28, 280, 280);
                    }
                    else
                    {
                        return new Thickness(0.5, 0.8, 280, 280); ;
                    }
                }

                // Reached only when ShowConfirmLocation is true, and returns the same values as
                // the first branch.
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    return new Thickness(0.5, 0.28, 280, 80);
                }
                else
                {
                    return new Thickness(0.5, 0.8, 280, 80);
                }
            }
        }

        /// <summary>
        /// Setting the map pickup position looks up popular addresses in range and picks between
        /// the "Are you located at…" prompt and the plain start card. Change notification is raised
        /// only after the dependent flags are set.
        /// </summary>
        public Position UserPosition
        {
            get => _userPostion;
            set
            {
                _userPostion = value;
                var addresses = _addressService.FindPopularAddressesInRange(_userPostion);
                if (addresses.Any())
                {
                    // Only the first match is used; its booking code and location type are copied
                    // onto the current PickupAddress, so PickupAddress must already be non-null.
                    PickupAddress.LocationBasedBookingCode = addresses[0].LocationBasedBookingCode;
                    PickupAddress.AddressLocationType = addresses[0].AddressLocationType;
                    ConfirmationLocationText = "Are you located at the " + addresses[0].BuildingName + "?";
                    ShowStartInfoCard = false;
                    // ShowStartInfoCard was just set false, so this always yields false here; the
                    // triangle hides while the confirmation prompt shows.
                    ShowPickupTriangle = ShowStartInfoCard && !ShowSearchResults;
                    ShowConfirmLocation = true;
                }
                else
                {
                    // With no popular address nearby, the start card returns unless vehicle
                    // selection is open.
                    ShowStartInfoCard = !ShowVehicleSelection;
                    ShowPickupTriangle = ShowStartInfoCard && !ShowSearchResults;
                    ShowConfirmLocation = false;
                }

                OnPropertyChanged();
            }
        }

        public Position VehiclePosition
        {
            get => _vehiclePostion;
            set
            {
                _vehiclePostion = value;
                OnPropertyChanged();
            }
        }

        public Address PickupAddress
        {
            get => _pickupAddress;
            set
            {
                _pickupAddress = value;
                OnPropertyChanged();
            }
        }

        public Address DropoffAddress
        {
            get => _dropoffAddress;
            set
            {
                _dropoffAddress = value;
                OnPropertyChanged();
            }
        }

        public string PickupAddressText
        {
            get => _pickupAddressText;
            set
            {
                _pickupAddressText = value;
                OnPropertyChanged();
            }
        }

        public string DropoffAddressText
        {
            get => _dropoffAddressText;
            set
            {
                _dropoffAddressText = value;
                OnPropertyChanged();
            }
        }

        public string QuestionLabel
        {
            get => _questionLabel;
            set
            {
                _questionLabel = value;
                OnPropertyChanged();
            }
        }

        public string GreetingLabel
        {
            get => _greetingLabel;
            set
            {
                _greetingLabel = value;
                OnPropertyChanged(nameof(GreetingLabel));
            }
        }

        public bool ShowServiceSelection
        {
            get => _showServiceSelection;
            set
            {
                _showServiceSelection = value;
                OnPropertyChanged();
            }
        }

        public bool ShowBottomDrawer
        {
            get => _showBottomDrawer;
            set
            {
                _showBottomDrawer = value;
                OnPropertyChanged();
            }
        }

        public bool ShowOrderStatus
        {
            get => _showOrderStatus;
            set
            {
                _showOrderStatus = value;
                OnPropertyChanged();
            }
        }

        public string PaymentType
        {
            get => _paymentType;
            set
            {
                _paymentType = value;
                OnPropertyChanged();
            }
        }

        public bool ExpandDrawer
        {
            get => _expandDrawer;
            set
            {
                _expandDrawer = value;
                OnPropertyChanged();
            }
        }

        public string DriverName
        {
            get => _driverName;
            set
            {
                _driverName = value;
                OnPropertyChanged();
            }
        }

        public string DisplayOrderId
        {
            get => _displayOrderId;
            set
            {
                _displayOrderId = value;
                OnPropertyChanged();
            }
        }

        public string VehicleNumber
        {
            get => _vehicleNumber;
            set
            {
                _vehicleNumber = value;
                OnPropertyChanged();
            }
        }

        public string DistanceFromUser
        {
            get => _distanceFromUser;
            set
            {
                _distanceFromUser = value;
                OnPropertyChanged();
            }
        }

        public UriImageSource DriverPhoto
        {
            get => _driverPhoto;
            set
            {
                _driverPhoto = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Derived from DriverPhoto. The setter ignores its value and only raises change
        /// notification so bindings re-read the getter.
        /// </summary>
        public bool ShowDriverPhoto
        {
            get => DriverPhoto != null;
            set => OnPropertyChanged();
        }

        public bool IsServiceClient
        {
            get => _isServiceClient;
            set
            {
                _isServiceClient = value;
                OnPropertyChanged();
            }
        }

        public bool ShowUserOnMap
        {
            get => _showUserOnMap;
            set
            {
                _showUserOnMap = value;
                OnPropertyChanged();
            }
        }

        public bool ShowCancel
        {
            get => _showCancel;
            set
            {
                _showCancel = value;
                OnPropertyChanged();
            }
        }

        public bool ShowOrderCancelButton
        {
            get => _showOrderCancelButton;
            set
            {
                _showOrderCancelButton = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True only for an active order whose vehicle number is set, when the "ShowMessageDriver"
        /// setting is on, and when the status is assigned or arrived. Both sides are upper-cased,
        /// so the status match ignores case.
        /// </summary>
        public bool IsMessageTaxiVisible
        {
            get
            {
                // _orderId stays Guid.Empty until an order is created and is cleared again when it
                // is cancelled after unpairing.
                if (_orderId == Guid.Empty)
                {
                    return false;
                }

                return _systemSettingsDataService.GetSettingValue<bool>("ShowMessageDriver") &&
                       VehicleNumber.HasValue()
                       && (OrderStatus.ToUpper() == "wosAssigned".ToUpper() || OrderStatus.ToUpper() == "wosArrived".ToUpper());
            }
        }

        /// <summary>
        /// Shortens the stored text to 40 characters plus "..." when it is longer. A 50-character
        /// location reads as its first 40 characters followed by "..." (43 in all), while a
        /// 40-character one is returned unchanged.
        /// </summary>
        public string MyLocationText
        {
            get => _myLocationText.Substring(0, _myLocationText.Length > 40 ? 40 : _myLocationText.Length) + (_myLocationText.Length > 40 ? "..." : "");
            set
            {
                _myLocationText = value;
                OnPropertyChanged();
            }
        }
        public string DriverMessageText
        {
            get => _driverMessageText;
            set
            {
                _driverMessageText = value;
                OnPropertyChanged();
            }
        }

        public string DistanceText
        {
            get => _distanceText;
            set
            {
                _distanceText = value;
                OnPropertyChanged();
            }
        }

        public string DurationText
        {
            get => _durationText;
            set
            {
                _durationText = value;
                OnPropertyChanged();
            }
        }

        public string SelectedNameText
        {
            get => _selectedNameText;
            set
            {
                _selectedNameText = value;
                OnPropertyChanged();
            }
        }

        public string SelectedEstimateText
        {
            get => _selectedEstimateText;
            set
            {
                _selectedEstimateText = value;
                OnPropertyChanged();
            }
        }

        public int SelectedMaxNumberPassengers
        {
            get => _selectedMaxNumberPassengers;
            set
            {
                _selectedMaxNumberPassengers = value;
                OnPropertyChanged();
            }
        }

        public string SelectedSurchargeText
        {
            get => _selectedSurchargeText;
            set
            {
                _selectedSurchargeText = value;
                OnPropertyChanged();
            }
        }

        public Service SelectedService
        {
            get => _selectedService;
            set
            {
                _selectedService = value;
                OnPropertyChanged();
            }
        }

        public bool ShowTipSelection
        {
            get => _showTipSelection;
            set
            {
                _showTipSelection = value;
                OnPropertyChanged();

            }
        }

        public bool ShowConfirmPUDO
        {
            get => _showConfirmPUDO;
            set
            {
                _showConfirmPUDO = value;
                OnPropertyChanged();
            }
        }

        public bool UserConfirmedPUDO
        {
            get => _userConfirmedPUDO;
            set
            {
                _userConfirmedPUDO = value;
                OnPropertyChanged();
            }
        }

        public bool SkipDOAddressSelected
        {
            get => _skipDOAdressSelected;
            set
            {
                _skipDOAdressSelected = value;
                OnPropertyChanged();
            }
        }

        public bool ShowCancelledRideFeedback
        {
            get => _showCancelledRideFeedback;
            set
            {
                _showCancelledRideFeedback = value;
                OnPropertyChanged();
            }
        }

        public string CancelledRideFeedbackComment
        {
            get => _cancelledRideFeedbackComment;
            set
            {
                _cancelledRideFeedbackComment = value;
                OnPropertyChanged();
            }
        }

        public bool ShowMinimumAppVersion
        {
            get => _showMinimumAppVersion;
            set
            {
                _showMinimumAppVersion = value;
                OnPropertyChanged();
            }
        }

        public string CurrentAppVersion
        {
            get => _currentAppVersion;
            set
            {
                _currentAppVersion = value;
                OnPropertyChanged();
            }
        }

        public string MiddlewareAppVersion
        {
            get => _middlewareAppVersion;
            set
            {
                _middlewareAppVersion = value;
                OnPropertyChanged();
            }
        }

        public double CompanyLatitude
        {
            get => _companyLatitude;
            set
            {
                _companyLatitude = value;
                OnPropertyChanged();
            }
        }

        public double CompanyLongitude
        {
            get => _companyLongitude;
            set
            {
                _companyLongitude = value;
                OnPropertyChanged();
            }
        }

        public bool UseCompanyOverUserLocation
        {
            get => _useCompanyOverUserLocation;
            set
            {
                _useCompanyOverUserLocation = value;
                OnPropertyChanged();
            }
        }

        public bool ShowBookingDetailsAnimation
        {
            get => _showBookingetailsAnimation;
            set
            {
                _showBookingetailsAnimation = value;
                OnPropertyChanged();
            }
        }

        public string VehicleDetail
        {
            get => _vehicleDetail;
            set
            {
                _vehicleDetail = value;
                OnPropertyChanged();
            }
        }

        public string RegistrationPlates
        {
            get => _registrationPlates;
            set
            {
                _registrationPlates = value;
                OnPropertyChanged();
            }
        }

        public bool RegistrationExists
        {
            get => _registrationExists;
            set
            {
                _registrationExists = value;
                OnPropertyChanged();
            }
        }

        public bool ShowStatusProgress
        {
            get => _showStatusProgress;
            set
            {
                if (_showStatusProgress == value)
                {
                    // to stop event firing for every button change event
                    return;
                }
                _showStatusProgress = value;
                OnPropertyChanged();
            }
        }

        public bool ShowEstimateWarning
        {
            get => _showEstimateWarning;
            set
            {
                _showEstimateWarning = value;
                OnPropertyChanged();
            }
        }

        public bool ShowPickupTriangle
        {
            get => _showPickupTriangle;
            set
            {
                _showPickupTriangle = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Checks PickupDate against server booking settings and returns false when the date falls
        /// outside the allowed windows. Later checks overwrite earlier results, so the past-time
        /// check at the end wins over everything.
        /// </summary>
        private async Task<bool> ValidatePickupDate()
        {
            bool isValid = true;
            bool enforceFutureBookingDelay = await _systemSettingsDataService.GetSettingValueAsync<bool>("BeltaFen.EnforceFutureBookingDelay");
            int currentFutureDelay = await _systemSettingsDataService.GetSettingValueAsync<int>("BeltaFen.FutureBookingDelay");
            int futureBookingStart = await _systemSettingsDataService.GetSettingValueAsync<int>("BeltaFen.FutureBookingStart");
            int futureBookingEnd = await _systemSettingsDataService.GetSettingValueAsync<int>("BeltaFen.FutureBookingEnd");

            DateTime pickupDate = PickupDate;
            var timeSpan = PickupDate - DateTime.Now;
            // Example: with FutureBookingDelay 30, a pickup 20 minutes away falls in the window
            // (10 < 20 ≤ 30) and is rejected only when the delay is enforced. A pickup 5 minutes
            // away counts as immediate and is left alone.
            if (timeSpan.TotalMinutes > 10 && timeSpan.TotalMinutes <= currentFutureDelay)
            {
                isValid = !enforceFutureBookingDelay;
            }

            // A FutureBookingEnd of -1 or less turns the day window off. With start 1 and end 7,
            // today's date and any date 8 or more days out fall outside the window; that only
            // fails when enforcement is on.
            if (futureBookingEnd > -1)
            {
                var pickupDay = pickupDate.Date;
                var minDay = DateTime.Now.AddDays(futureBookingStart).Date;
                var maxDay = DateTime.Now.AddDays(futureBookingEnd).Date;
                if (pickupDay < minDay || pickupDay > maxDay)
                {
                    isValid = !enforceFutureBookingDelay;
                }
            }

            // A pickup more than 10 minutes in the past is always invalid, whatever the
            // enforcement setting.
            if (timeSpan.TotalMinutes < -10)
            {
                isValid = false;
            }

            return isValid;
        }

        private async void UpdateApp()
        {
        }

        private async void QuitApp()
        {
        }

        /// <summary>
        /// Accepting the pickup/dropoff prompt hides it and records the consent in
        /// UserConfirmedPUDO.
        /// </summary>
        private async void ConfirmPUDO()
        {
            ShowConfirmPUDO = false;
            UserConfirmedPUDO = true;
        }

        /// <summary>
        /// Declining also backs out of vehicle selection through the same handler the cancel action
        /// uses.
        /// </summary>
        private async void CancelPUDO()
        {
            ShowConfirmPUDO = false;
            UserConfirmedPUDO = false;
            OnVehicleSelectionCancell(null);
        }

        /// <summary>
        /// The tip picker closes in every case, but the server is called only when the amount
        /// changed and an order exists.
        /// </summary>
        private async void OnTipSelection(TipChangedEventArgs obj)
        {
            ShowTipSelection = false;
            if (obj.OldValue != obj.NewValue && _orderId != Guid.Empty)
            {
                //change tip amount
                await _orderService.ChangeTipAmount(_orderId, obj.NewValue);
            }
        }

        /// <summary>
        /// Tips can be changed only for an active order; the details drawer is closed by message
        /// first so the picker is not hidden behind it.
        /// </summary>
        private async void OnChangeTip(object obj)
        {
            if (_orderId != Guid.Empty)
            {
                MessagingCenter.Send(this, "CloseDetailsDrawer");
                ShowTipSelection = true;
            }
        }

        /// <summary>
        /// Unpair is started without awaiting, so this handler returns before the warning dialog is
        /// answered.
        /// </summary>
        private void OnUnpair(object obj)
        {
            MessagingCenter.Send(this, "CloseDetailsDrawer");
            Unpair();
        }

        /// <summary>
        /// Appends the chosen pickup point's name to Notes, so it travels with the order. Null
        /// notes start as empty first, and each call appends again onto the existing text.
        /// </summary>
        private void OnAdditionalInfo(object obj)
        {
            if (Notes == null)
                Notes = string.Empty;

            Notes += string.Format("Pickup location: {0}", SelectedPickupPoint.Name);

            ShowAdditionalInfo = false;
            ShowSearchResults = false;
            ShowStartInfoCard = true;
            ShowPickupTriangle = ShowStartInfoCard && !ShowSearchResults; ;
        }

        /// <summary>
        /// The parameter must be a boolean; a non-bool value throws at the cast. The unpairing
        /// timer is stopped before acting, so the answer given here decides the outcome.
        /// </summary>
        private async void OnConfirmCOF(object obj)
        {
            ShowConfirmCOF = false;
            var confirmed = (bool)obj;
            if (UnpairingTimer != null && UnpairingTimer.Enabled)
            {
                UnpairingTimer.Stop();
            }

            // Declining does not unpair at once; Unpair still asks the user to confirm.
            if (confirmed)
            {
                _orderService.SendCOFConfirmation(_orderId);
            }
            else
            {
                Unpair();
            }
        }

        /// <summary>
        /// Asks the user to confirm unpairing and runs UnpairWorkflow only on OK. Payment settings
        /// are loaded on first use and cached in _paymentSettings, which UnpairWorkflow reads
        /// afterwards, so this step must run first.
        /// </summary>
        private async Task Unpair()
        {

            if (_paymentSettings == null)
            {
                _paymentSettings = await _paymentSettingsService.GetPaymentSettingsAsync();
            }

            // Any out-of-app payment restriction other than None selects the cancel wording, since
            // the workflow then also cancels the order. Keys are built from prefix plus suffix,
            // for example "UnpairCancelWarningMessageWithPromo".
            string resourceKeyPrefix = _paymentSettings.IsPaymentOutOfAppDisabled != OutOfAppPaymentDisabled.None ? "UnpairCancel" : "UnpairPayInCar";

            string message = Order.PromoCode.HasValue()
                ? LocalIzation.AppResources.ResourceManager.GetString($"{resourceKeyPrefix}WarningMessageWithPromo")
                : LocalIzation.AppResources.ResourceManager.GetString($"{resourceKeyPrefix}WarningMessage");

            var title = LocalIzation.AppResources.ResourceManager.GetString("WarningTitle");
            var okButton = LocalIzation.AppResources.ResourceManager.GetString("UnpairWarningOkButton");
            var cancelButton = LocalIzation.AppResources.ResourceManager.GetString("UnpairWarningCancelButton");
            if (await DialogService.ShowDialog(message, title, okButton, cancelButton))
            {
                await UnpairWorkflow();
            }
        }

        /// <summary>
        /// On a successful unpair the local order switches to payment in the car. When out-of-app
        /// payment is restricted, the order is also cancelled.
        /// </summary>
        private async Task UnpairWorkflow()
        {
            var response = await _orderService.Unpair(_orderId);
            if (response.IsSuccessful)
            {
                Order.Settings.ChargeTypeId = ChargeTypes.PaymentInCar.Id;
                OrderStatusDetail.IBSStatusDescription = "{0}".InvariantCultureFormat(LocalIzation.AppResources.PayInCar);

                if (_paymentSettings.IsPaymentOutOfAppDisabled != OutOfAppPaymentDisabled.None)
                {
                    var result = await _orderService.CancelOrder(_orderId);
                    if (result)
                    {
                        // Clearing _orderId turns off every order-gated action (tips, driver
                        // messages, trip details) before the map is reset.
                        _orderId = Guid.Empty;
                        ResetMapScreen();
                    }
                    else
                    {
                        await DialogService.ShowDialog(LocalIzation.AppResources.StatusConfirmCancelRideError, LocalIzation.AppResources.StatusConfirmCancelRideErrorTitle, LocalIzation.AppResources.OkButtonText);
                    }
                }
            }
            else
            {
                await DialogService.ShowDialog(LocalIzation.AppResources.UnpairErrorMessage, LocalIzation.AppResources.CmtRideLinqErrorTitle, LocalIzation.AppResources.OkButtonText);
            }
        }

        /// <summary>
        /// The parameter is a boolean answer to the "Are you located at…" prompt. Yes routes by the
        /// pickup location type; no restores the start card.
        /// </summary>
        private async void OnConfirmLocation(object obj)
        {
            var confirm = (bool)obj;
            if (confirm)
            {
                ShowConfirmLocation = false;
                ShowSearchResults = false;
                // A request is created here when none exists, so the airport screen receives a
                // live request to fill in.
                if (orderRequest == null)
                    orderRequest = new CreateOrderRequest();

                // Airports open a separate screen with the request and booking code. Pickup points
                // show the additional-info panel, whose handler later appends the chosen point to
                // Notes. Other location types only close the prompt and search results.
                if (PickupAddress.AddressLocationType == AddressLocationType.Airport)
                {
                    await NavigationService.NavigateToAsync<AirportInfoViewModel>(new PointOfInterest
                    {
                        Order = orderRequest,
                        LocationBasedBookingCode = PickupAddress.LocationBasedBookingCode,
                        FullAddress = PickupAddressText
                    });
                }
                else if (PickupAddress.AddressLocationType == AddressLocationType.PickupPoint)
                {
                    ShowStartInfoCard = false;
                    ShowPickupTriangle = ShowStartInfoCard && !ShowSearchResults; ;
                    LocationCode = PickupAddress.LocationBasedBookingCode;
                    ShowAdditionalInfo = true;
                }
            }
            else
            {
                ShowAdditionalInfo = false;
                ShowConfirmLocation = false;
                ShowStartInfoCard = true;
                ShowPickupTriangle = ShowStartInfoCard && !ShowSearchResults; ;
            }
        }

        /// <summary>
        /// Focusing the pickup-change field switches the search target and seeds the results with
        /// favourites before the user types.
        /// </summary>
        private async void OnChangePickupFocused(object obj)
        {
            AddressType = OrderAddressType.ChangePickup;
            _canChangeSearch = true;
            var favorites = await _addressService.GetFavoriteAddresses();
            ChangeSearchResults = new ObservableCollection<Address>(favorites);
        }

        /// <summary>
        /// Same as the pickup variant, but the search results are applied to the destination.
        /// </summary>
        private async void OnChangeDropoffFocused(object obj)
        {
            AddressType = OrderAddressType.ChangeDestination;
            _canChangeSearch = true;
            var favorites = await _addressService.GetFavoriteAddresses();
            ChangeSearchResults = new ObservableCollection<Address>(favorites);
        }

        /// <summary>
        /// Sends only when there is text and a vehicle number. Any send failure is swallowed, and
        /// the input is cleared afterwards either way.
        /// </summary>
        private async void OnMessageDriver(object obj)
        {
            if (DriverMessageText.HasValue() && VehicleNumber != null)
            {
                try
                {
                    await _vehicleDataService.SendMessageToDriver(DriverMessageText, VehicleNumber, _orderId);
                }
                catch (Exception ex)
                {
                    // ignored.. no message to driver
                }
                DriverMessageText = "";
            }
        }

        private async void OnSchedule()
        {
            ShowAddressSelection = false;

            await Task.CompletedTask;
        }

        /// <summary>
        /// Entry point into vehicle selection. It requires pickup text and, when the
        /// "DestinationIsRequired" setting is on, dropoff text. On each early return the loading
        /// page is hidden and a toast explains the missing field.
        /// </summary>
        public async void GotoVehicleSelection(Object obj)
        {
            // Clearing these first keeps an earlier distance or estimate from showing while new
            // vehicle types load.
            DistanceText = "";
            SelectedEstimateText = "";
            var destinationRequired = await _systemSettingsDataService.GetSettingValueAsync<bool>("DestinationIsRequired");

            if (!PickupAddressText.HasValue())
            {
                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                DialogService.ShowToast("A pickup address is required. Please provide one before continuing.");
                return;
            }

            if (destinationRequired && !DropoffAddressText.HasValue())
            {
                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                DialogService.ShowToast("A destination address is required. Please provide one before continuing.");
                return;
            }

            // orderRequest must already exist here; this step is where the addresses the user
            // chose reach the request.
            orderRequest.PickupAddress = PickupAddress;
            orderRequest.DropOffAddress = DropoffAddress;

            ShowVehicleSelection = true;
            LoadVehicleTypes(true);
        }

        // Event handler for connectivity change
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            var access = e.NetworkAccess;
            var profiles = e.ConnectionProfiles;

            // Any state other than full internet access, including local-only or constrained
            // access, shows the no-internet page. The null-conditional call skips it when no
            // service resolves.
            if (access != NetworkAccess.Internet)
            {
                var service
                    = DependencyService.Resolve<INoInternetPageService>();
                service?.ShowNoInternetPage();
            }
            else
            {
                var service
                    = DependencyService.Resolve<INoInternetPageService>();
                service?.HideNoInternetPage();
                // After connectivity returns, the map screen is reset so its state is rebuilt.
                ResetMapScreen();
            }
        }

        /// <summary>
        /// Estimates use the current orderRequest, so its addresses must be set first, as
        /// GotoVehicleSelection does.
        /// </summary>
        private async Task<DirectionInfo> GetEstimate()
        {
            return await _fareEstimatorService.GetFareEstimate(orderRequest);
        }

        /// <summary>
        /// Accepts either list selection event args or a VehicleType passed directly, and copies
        /// the chosen type into the Selected* display properties. The greeting and the server
        /// warning check run even when nothing was selected.
        /// </summary>
        public void OnVehicleSelected(object obj)
        {
            var selection = obj as SelectedItemChangedEventArgs;

            if (selection == null)
            {
                System.Console.WriteLine("Vehicle Type is null");
                _selectedVehicleType = obj as VehicleType;
            }
            else
            {
                _selectedVehicleType = selection.SelectedItem as VehicleType;
            }

            if (_selectedVehicleType != null)
            {
                // Cancelling the previous token source lets an estimate lookup still running for
                // an earlier selection stop before a new one starts.
                if (ctsSelectedVehicle != null)
                {
                    ctsSelectedVehicle.Cancel();
                }

                ctsSelectedVehicle = new CancellationTokenSource();

                // The estimate is fetched only when the type has no text yet. .Result blocks this
                // handler until GetDisplayText finishes, and the returned object replaces the
                // selected type.
                if (!_selectedVehicleType.EstimateText.HasValue())
                {
                    _selectedVehicleType = GetDisplayText(_selectedVehicleType, ctsSelectedVehicle).Result;
                }

                SelectedVehicle = _selectedVehicleType;
                SelectedNameText = _selectedVehicleType.Name;
                SelectedEstimateText = _selectedVehicleType.EstimateText;
                SelectedSurchargeText = _selectedVehicleType.SurchargeText;
                SelectedMaxNumberPassengers = _selectedVehicleType.MaxNumberPassengers;
            }
            GreetingLabel = "Confirm your order";

            // Check warnings from server
            CheckOrderForWarning();
        }

        /// <summary>
        /// Runs a non-soft validation of the current request and shows any warning. It uses the
        /// same pickup-date rule as order creation so the server sees the same request.
        /// </summary>
        private async void CheckOrderForWarning()
        {
            if (orderRequest == null)
            {
                return;
            }

            // Pickups less than 10 minutes out are sent as immediate (null date). At 12:00 a
            // pickup of 12:05 becomes null, while 12:30 is kept as scheduled.
            if(PickupDate < DateTime.Now.AddMinutes(10))
            {
                orderRequest.PickupDate = null;
            }
            else
            {
                orderRequest.PickupDate = PickupDate;
            }

            var result = await _orderService.ValidateOrder(orderRequest, false);
            if (result.HasWarning)
            {
                await DialogService.ShowDialog(result.Message, "Order Create Notification", LocalIzation.AppResources.OkButtonText);
            }
        }

        /// <summary>
        /// The parameter is the ListView being pulled to refresh. Lookup failures, including
        /// SingleOrDefault finding more than one matching type, are logged and swallowed. The
        /// refresh spinner is cleared after the try block either way.
        /// </summary>
        private async void OnVehicleRefresh(Object obj)
        {
            var list = obj as ListView;

            try
            {
                var userSettings = await _userSettingsDataService.GetUserSettingsAsync();
                var vehicleType =
                (await _vehicleDataService.GetVehicleTypesAsync()).Where(vt => vt.ReferenceDataVehicleId == userSettings.Settings.VehicleTypeId)
                    .SingleOrDefault();
                list.SelectedItem = null;
            }
            catch(Exception ex) { Console.WriteLine(ex.Message); }

            list.IsRefreshing = false;
        }

        /// <summary>
        /// Validates the request, confirms any warning with the user, then creates the order and
        /// moves a non-scheduled ride to trip details. Every exit hides the loading page, either
        /// directly or through the failure branches.
        /// </summary>
        public async void OnOrderCreate()
        {
            // We need to validate the order first.
            if (orderRequest != null && orderRequest.Settings.ChargeTypeId == ChargeTypes.CardOnFile.Id)
            {
                // Card-on-file orders start without account answers here; CheckForQuestion later
                // fills QuestionsAndAnswers again from the charge account.
                orderRequest.QuestionsAndAnswers = null;
            }

            // Warnings hard or soft... On hard the order cancel until user cancels. On soft the order keeps hail after user accepted warning.
            if (orderRequest == null)
            {
                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                return;
            }
            
            // Same 10-minute rule as CheckOrderForWarning: nearer pickups are sent as immediate.
            if ((PickupDate < DateTime.Now.AddMinutes(10)))
            {
                orderRequest.PickupDate = null;
            }
            else
            {
                orderRequest.PickupDate = PickupDate;
            }

            var preValidationResult = await _orderService.ValidateOrder(orderRequest, false);
            if (preValidationResult.HasWarning)
            {
                await DialogService.ShowDialog(preValidationResult.Message, LocalIzation.AppResources.OrderCreateNotificationTitle, LocalIzation.AppResources.OrderCreateNotificationButton);
            }

            DialogService.ShowLoading(LocalIzation.AppResources.CreatingOrder);

            OrderValidationResult result = null;
            // When order is soft validated then pass the warning
            if (preValidationResult != null
                && preValidationResult.SoftValidated
                && preValidationResult.HasWarning)
            {
                result = await _orderService.ValidateOrder(orderRequest, true);
            }
            else
            {
                result = await _orderService.ValidateOrder(orderRequest, false);
            }

            // The validated request fields are copied onto Order before creation; the request is
            // what gets sent, and Order is then read back from the server.
            if (result.IsValid)
            {
                Order.Settings = orderRequest.Settings;
                // An immediate order has no request date, so the local copy uses the current time
                // instead.
                Order.PickupDate = orderRequest.PickupDate ?? DateTime.Now;
                Order.PickupAddress = orderRequest.PickupAddress;
                Order.DropOffAddress = orderRequest.DropOffAddress;
                Order.Name = orderRequest.Name;
                Order.Passengers = orderRequest.Passengers;
                Order.Phone = orderRequest.Phone;
                Order.Note = orderRequest.Note;
                Order.AccountNumber = orderRequest.AccountNumber;
                Order.CustomerNumber = orderRequest.CustomerNumber;
                Order.QuestionsAndAnswers = orderRequest.QuestionsAndAnswers;
                Order.PromotionId = orderRequest.PromotionId;
                Order.PromoCode = orderRequest.PromoCode;
                Order.FutureBookingMinutesAway = orderRequest.FutureBookingMinutesAway;

                // The answers go into the request, which is what gets sent.
                await CheckForQuestion();

                // Create the order now
                Order = await _orderService.GetOrder((await _orderService.CreateOrder(orderRequest)).OrderId);

                if (Order != null && Order.Id != Guid.Empty)
                {
                    _orderId = Order.Id;
                    // Scheduled rides keep the booking screen; only immediate rides switch to trip
                    // details and start the unpairing timer.
                    if (!Order.IsScheduledRide)
                    {
                        ShowMenuIcon = false;
                        ShowVehicleSelection = false;
                        ShowTripDetails = true;
                        DisplayOrderId = Order.DisplayOrderId;
                        UnpairingTimer.Start();
                    }

                    DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                }
                else
                {
                    DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                    await DialogService.ShowDialog( LocalIzation.AppResources.ResourceManager.GetString("CreatingOrderFail"), "Order Creation Failed", LocalIzation.AppResources.OkButtonText);
                }
            }
            else
            {
                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                // Hard warnings get the notification title; all other failures get the error
                // title. The server message is shown in both cases.
                var title = result.IsHardWarning
                    ? LocalIzation.AppResources.OrderCreateNotificationTitle
                    : LocalIzation.AppResources.OrderCreateErrorTitle;

                await DialogService.ShowDialog(result.Message, title, LocalIzation.AppResources.OrderCreateNotificationButton);
            }
        }

        /// <summary>
        /// Loads the user's charge account, copies its questions into the request, and prompts for
        /// each question that has text. Any failure, such as an account with no questions list, is
        /// logged and swallowed, so order creation continues with whatever answers were already
        /// set.
        /// </summary>
        private async Task CheckForQuestion()
        {
            try
            {
                var chargeAccountService = AppContainer.Resolve<IChargeAccountDataService>();
                var settings = await _userSettingsDataService.GetUserSettingsAsync();
                ChargeAccount chargeAccount;
                // Without a customer number the account is looked up by account number alone;
                // otherwise both numbers are passed.
                if (settings.Settings.CustomerNumber.IsNullOrEmpty())
                {
                    chargeAccount = await chargeAccountService.GetChargeAccountAsync(settings.Settings.AccountNumber);
                }
                else
                {
                    chargeAccount = await chargeAccountService.GetChargeAccountWithCustomerNumberAsync(settings.Settings.AccountNumber, settings.Settings.CustomerNumber, true);
                }

                orderRequest.QuestionsAndAnswers = chargeAccount.Questions.ToArray();

                // Questions with empty text are copied but never prompted, so they keep whatever
                // answer they came with.
                foreach (var q in chargeAccount.Questions.Where(q => !string.IsNullOrEmpty(q.Question)))
                {
                    var ans = await DialogService.ShowPrompt(q.Question, $"Account Question {q.Id}", LocalIzation.AppResources.OkButtonText, LocalIzation.AppResources.Cancel);
                    // The answer goes to the first entry with the same Id. A cancelled prompt
                    // stores whatever ShowPrompt returns for cancel.
                    orderRequest.QuestionsAndAnswers.Where(o => o.Id == q.Id).First().Answer = ans;
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); System.Console.WriteLine(ex.StackTrace); }
        }
    }
}
