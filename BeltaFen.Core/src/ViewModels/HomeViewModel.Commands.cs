using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace BeltaFen.Core.ViewModels
{
    public partial class HomeViewModel : ViewModelBase
    {
        private bool _isValid;
        private bool _showTripDetails;

        /// <summary>
        /// The result of the last local order validation (ValidateOrder).
        /// </summary>
        public bool IsValid
        {
            get => _isValid;
            set
            {
                _isValid = value;
                OnPropertyChanged();
            }
        }

        public bool ShowTripDetails
        {
            get => _showTripDetails;
            set
            {
                _showTripDetails = value;
                OnPropertyChanged();
            }
        }

        #region Commands

        /// <summary>
        /// The menu is the master of the main page; presenting it slides it over the map.
        /// </summary>
        private void OnOpenMenu()
        {
            if (CurrentApplication.MainPage is MasterDetailPage mainPage)
            {
                mainPage.IsPresented = true;
            }
        }

        /// <summary>
        /// Moves the pickup back to where the device is and asks the view to centre the map.
        /// </summary>
        private async void OnLocateUser()
        {
            UserLocation = await Geolocation.GetLastKnownLocationAsync();
            if (UserLocation != null)
            {
                UserPosition = UserLocation.ToPostion();
                await SetAddress(MapPinType.Pickup, UserLocation);
            }

            MessagingCenter.Send(this, "CenterMap");
        }

        /// <summary>
        /// Switches this ride between paying in the vehicle and the card on file. Card on file is
        /// offered only where SetChargeType allows it and the user has a card.
        /// </summary>
        private async void OnToggleChargeType()
        {
            var userSettings = await _userSettingsDataService.GetUserSettingsAsync();
            if (ChargeTypeId == ChargeTypes.CardOnFile.Id || _paymentSettings == null || !_paymentSettings.IsPayInTaxiEnabled || userSettings?.DefaultCreditCard == null)
            {
                ChargeTypeId = ChargeTypes.PaymentInCar.Id.Value;
            }
            else
            {
                ChargeTypeId = ChargeTypes.CardOnFile.Id.Value;
            }
        }

        /// <summary>
        /// Drops the promo code of this ride, or opens the promotions to pick one; the choice comes
        /// back through "UsePromo".
        /// </summary>
        private async void OnTogglePromo()
        {
            if (PromoCode.HasValue())
            {
                PromoCode = "";
            }
            else
            {
                await NavigationService.NavigateToAsync<PromosViewModel>();
            }
        }

        /// <summary>
        /// Payment and promo are chosen before booking; an order in progress keeps its own.
        /// </summary>
        private bool CanToggle()
        {
            return _orderId == Guid.Empty;
        }

        private async void OnPickupFocused()
        {
            AddressType = OrderAddressType.Pickup;
            ShowSearchResults = true;
            ShowPickupTriangle = ShowStartInfoCard && !ShowSearchResults;
            // Like the change fields, the pickup field lists the favourites until the user searches.
            var favorites = await _addressService.GetFavoriteAddresses();
            PickupAddressSearchResults = new ObservableCollection<Address>(favorites);
        }

        /// <summary>
        /// A pickup field left empty shows the pickup that is still set.
        /// </summary>
        private void OnPickupLostFocus()
        {
            if (!PickupAddressText.HasValue())
            {
                PickupAddressText = PickupAddress?.DisplayAddress;
            }
        }

        /// <summary>
        /// Stops the address searches and puts the saved and popular addresses back in the
        /// destination list.
        /// </summary>
        private void OnAddressCancel()
        {
            ctsPickup?.Cancel();
            ctsDropoff?.Cancel();
            ShowSearchResults = false;
            ShowPickupTriangle = ShowStartInfoCard && !ShowSearchResults;
            LoadDestinationAddresses();
        }

        private void OnPickupSearch()
        {
            AddressType = OrderAddressType.Pickup;
            ShowSearchResults = true;
            ShowPickupTriangle = ShowStartInfoCard && !ShowSearchResults;
            ctsPickup = FindAddress(PickupAddressText, AddressSearchType.Pickup, ctsPickup);
        }

        private void OnDropoffSearch()
        {
            AddressType = OrderAddressType.Destination;
            ctsDropoff = FindAddress(DropoffAddressText, AddressSearchType.Dropoff, ctsDropoff);
        }

        private void OnChangePickupSearch()
        {
            ctsPickup = FindAddress(_changeFromText, AddressSearchType.ChangePickup, ctsPickup);
        }

        private void OnChangeDropoffSearch()
        {
            ctsDropoff = FindAddress(_changeToText, AddressSearchType.ChangeDropoff, ctsDropoff);
        }

        /// <summary>
        /// Searching in the change fields is allowed once one of them has been focused.
        /// </summary>
        private bool CanChangeSearch()
        {
            return _canChangeSearch;
        }

        /// <summary>
        /// Cancels the previous search of the same field and starts a HERE search around the user
        /// (or the pickup). The results arrive through FindLocations_UpdatedResults.
        /// </summary>
        private CancellationTokenSource FindAddress(string text, AddressSearchType addressSearchType, CancellationTokenSource previous)
        {
            previous?.Cancel();
            var cts = new CancellationTokenSource();

            if (text.HasValue())
            {
                var centre = UserLocation ?? new Location(PickupAddress.Latitude, PickupAddress.Longitude);
                var radius = _systemSettingsDataService.GetSettingValue<int>("NearbyPlacesService.DefaultRadius");

                // Subscribing again first keeps the handler from being attached twice.
                _findLocations.UpdatedResults -= FindLocations_UpdatedResults;
                _findLocations.UpdatedResults += FindLocations_UpdatedResults;
                _findLocations.FindAddress(text, centre.Latitude, centre.Longitude, radius, addressSearchType, cts);
            }

            return cts;
        }

        /// <summary>
        /// Each search fills the list of the field it was made for. The handler removes itself, as
        /// other pages search through the same service.
        /// </summary>
        private void FindLocations_UpdatedResults(object sender, AddressSearchEventArgs e)
        {
            _findLocations.UpdatedResults -= FindLocations_UpdatedResults;

            var results = e.SearchResults.ToObservableCollection();
            switch (e.SearchType)
            {
                case AddressSearchType.Pickup:
                    PickupAddressSearchResults = results;
                    break;
                case AddressSearchType.Dropoff:
                    DropoffAddressSearchResults = results;
                    break;
                default:
                    ChangeSearchResults = results;
                    break;
            }
        }

        /// <summary>
        /// An address picked in the change drawer is held until UpdateChangeToAddressCommand
        /// applies it (UpdateAddresses).
        /// </summary>
        private async void OnChangeAddressSelected(object obj)
        {
            var address = (obj as SelectedItemChangedEventArgs)?.SelectedItem as Address ?? obj as Address;
            if (address == null)
            {
                return;
            }

            address = await FixLatLngAsync(address);

            if (AddressType == OrderAddressType.ChangePickup)
            {
                TempPickupAddress = address.Copy();
                ChangeFromText = address.FriendlyName ?? address.DisplayAddress;
            }
            else
            {
                TempDropoffAddress = address.Copy();
                ChangeToText = address.FriendlyName ?? address.DisplayAddress;
            }

            ChangeSelectedItem = null;
        }

        #endregion

        #region Addresses and pins

        /// <summary>
        /// Puts the changed addresses into the order and on the map, then prices the ride again
        /// for the new route.
        /// </summary>
        private async void UpdateAddresses()
        {
            _canChangeSearch = false;

            if (TempPickupAddress != null)
            {
                PickupAddress = TempPickupAddress;
                PickupAddressText = PickupAddress.DisplayAddress;
                TempPickupAddress = null;
            }

            if (TempDropoffAddress != null)
            {
                DropoffAddress = TempDropoffAddress;
                DropoffAddressText = DropoffAddress.FriendlyName;
                TempDropoffAddress = null;
            }

            await RemovePin(MapPinType.Pickup);
            await AddMapPin(MapPinType.Pickup, new Location(PickupAddress.Latitude, PickupAddress.Longitude), false, PickupAddress.FriendlyName, PickupAddress.StreetAddress);
            await RemovePin(MapPinType.Destination);
            if (DropoffAddress != null && DropoffAddress.HasValidCoordinate())
            {
                await AddMapPin(MapPinType.Destination, new Location(DropoffAddress.Latitude, DropoffAddress.Longitude), false, DropoffAddress.FriendlyName, DropoffAddress.StreetAddress);
            }

            MessagingCenter.Send(this, "CenterMap");

            orderRequest.PickupAddress = PickupAddress;
            orderRequest.DropOffAddress = DropoffAddress;
            LoadVehicleTypes(true);

            // The chosen vehicle is priced again for the new route.
            if (_selectedVehicleType != null)
            {
                _selectedVehicleType.EstimateText = null;
                OnVehicleSelected(_selectedVehicleType);
            }
        }

        /// <summary>
        /// Makes the address found at the location the pickup or the destination, with its pin. A
        /// null location clears that address and its pin.
        /// </summary>
        public async Task SetAddress(MapPinType mapPinType, Location location)
        {
            var address = new Address();

            if (location != null)
            {
                address.Latitude = location.Latitude;
                address.Longitude = location.Longitude;
                address.AddressType = "address";

                var placemark = await _locationService.GetPlacemarkForCoordinates(location.Latitude, location.Longitude);
                if (placemark != null)
                {
                    address.FriendlyName = placemark.FeatureName;
                    address.StreetNumber = placemark.SubThoroughfare;
                    address.Street = placemark.Thoroughfare;
                    address.City = placemark.Locality;
                    address.State = placemark.AdminArea;
                    address.ZipCode = placemark.PostalCode;
                }
            }

            await RemovePin(mapPinType);

            if (mapPinType == MapPinType.Pickup)
            {
                // The booking code and place type that UserPosition found for this spot stay with
                // the pickup.
                address.LocationBasedBookingCode = PickupAddress?.LocationBasedBookingCode;
                address.AddressLocationType = PickupAddress?.AddressLocationType ?? AddressLocationType.Unspecified;
                PickupAddress = address;
                PickupAddressText = address.DisplayAddress;
                ChangeFromText = PickupAddressText;
            }
            else
            {
                DropoffAddress = address;
                DropoffAddressText = address.FriendlyName ?? address.DisplayAddress;
                ChangeToText = DropoffAddressText;
            }

            if (location != null)
            {
                await AddMapPin(mapPinType, location, false, address.FriendlyName, address.StreetAddress);
            }
        }

        /// <summary>
        /// Adds a pin to the map's Pins; a pin without a label is labelled with its type.
        /// </summary>
        Task AddMapPin(MapPinType mapPinType, Location location, bool centerMap, string label, string address)
        {
            lock (Pins)
            {
                Pins.Add(new MapPin
                {
                    Id = mapPinType.ToString(),
                    MarkerId = mapPinType.ToString(),
                    Address = address,
                    MapPinType = mapPinType,
                    Label = label ?? mapPinType.ToString(),
                    Position = new Position(location.Latitude, location.Longitude)
                });
            }

            OnPropertyChanged("Pins");

            if (centerMap)
            {
                MessagingCenter.Send(this, "CenterMap");
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Removes every pin of the type from the map.
        /// </summary>
        Task RemovePin(MapPinType mapPinType)
        {
            lock (Pins)
            {
                foreach (var pin in Pins.Where(p => p.MapPinType == mapPinType).ToList())
                {
                    Pins.Remove(pin);
                }
            }

            OnPropertyChanged("Pins");
            return Task.CompletedTask;
        }

        /// <summary>
        /// Moves the pin of the order's vehicle, labelled with its number.
        /// </summary>
        void UpdateVehiclePin(double latitude, double longitude, string vehicleNumber)
        {
            RemovePin(MapPinType.Vehicle);
            AddMapPin(MapPinType.Vehicle, new Location(latitude, longitude), false, vehicleNumber, null);
        }

        /// <summary>
        /// An address without coordinates gets those of its text from geocoding. The same
        /// instance is returned.
        /// </summary>
        async Task<Address> FixLatLngAsync(Address address)
        {
            if (!address.HasLatLng)
            {
                var location = (await _locationService.GetLocationsForAddress(address.DisplayAddress)).FirstOrDefault();
                if (location != null)
                {
                    address.Latitude = location.Latitude;
                    address.Longitude = location.Longitude;
                }
            }

            return address;
        }

        /// <summary>
        /// The account's favourite addresses, then its history. Failures are logged and give the
        /// addresses read so far.
        /// </summary>
        async Task<List<Address>> LoadAddresses()
        {
            var addresses = new List<Address>();
            try
            {
                addresses.AddRange(await _addressService.GetFavoriteAddresses() ?? new List<Address>());
                addresses.AddRange(await _addressService.GetHistoryAddresses() ?? new List<Address>());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return addresses;
        }

        /// <summary>
        /// The company's popular addresses; an empty list when they cannot be read.
        /// </summary>
        async Task<List<Address>> LoadPopularAddresses()
        {
            try
            {
                return await _addressService.GetPopularAddressesAsync() ?? new List<Address>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return new List<Address>();
            }
        }

        #endregion

        #region Vehicles

        /// <summary>
        /// Lists the vehicle types, unpriced until a route is chosen (a service picks its type
        /// from them), and starts the thread that keeps the vehicles near the pickup up to date.
        /// The thread runs until logout stops it, so a call while it runs starts no other.
        /// </summary>
        void LoadVehicles()
        {
            LoadVehicleTypes(false);

            if (_loadVehiclesTimerActive)
            {
                return;
            }

            _loadVehiclesTimerActive = true;
            refreshavailableVehiclesThread = new Thread(KeepAvailableVehiclesUpToDate) { IsBackground = true };
            refreshavailableVehiclesThread.Start();
        }

        /// <summary>
        /// Reads the vehicles available around the pickup (or the user) and updates the closest
        /// vehicle's time.
        /// </summary>
        void RefreshavailableVehicles()
        {
            try
            {
                var location = PickupAddress != null && PickupAddress.HasLatLng
                    ? new Location(PickupAddress.Latitude, PickupAddress.Longitude)
                    : UserLocation;

                if (location != null)
                {
                    _availableVehicles = _vehicleDataService.GetAvailableVehiclesForLocation(location.Latitude, location.Longitude, SelectedVehicle?.ReferenceDataVehicleId).Result;
                    UpdateNaiveETA();
                }
            }
            catch (Exception ex) when (!(ex is ThreadInterruptedException))
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Refreshes the available vehicles every 10 seconds. Interrupting the thread ends the
        /// loop.
        /// </summary>
        void KeepAvailableVehiclesUpToDate()
        {
            try
            {
                while (_loadVehiclesTimerActive)
                {
                    RefreshavailableVehicles();
                    Thread.Sleep(TimeSpan.FromSeconds(10));
                }
            }
            catch (ThreadInterruptedException)
            {
            }
            finally
            {
                _loadVehiclesTimerActive = false;
            }
        }

        /// <summary>
        /// Fills VehicleTypes with the company's vehicle types, each priced for the route first
        /// when withEstimates is set. A newer call or a reset cancels an older one.
        /// </summary>
        async void LoadVehicleTypes(bool withEstimates)
        {
            ctsVehcileTypes?.Cancel();
            var cts = ctsVehcileTypes = new CancellationTokenSource();

            try
            {
                var vehicleTypes = await _vehicleDataService.GetVehicleTypesAsync();

                if (withEstimates)
                {
                    foreach (var vehicleType in vehicleTypes)
                    {
                        await GetDisplayText(vehicleType, cts);
                    }
                }

                if (cts.IsCancellationRequested)
                {
                    return;
                }

                lock (VehicleTypes)
                {
                    VehicleTypes.Clear();
                    foreach (var vehicleType in vehicleTypes)
                    {
                        VehicleTypes.Add(vehicleType);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Prices the ride over the request's route for the vehicle type: fare, distance and
        /// surcharge text. It runs off the main thread, because OnVehicleSelected waits for it
        /// there. A cancelled or failed estimate leaves the fare as it was.
        /// </summary>
        Task<VehicleType> GetDisplayText(VehicleType vehicleType, CancellationTokenSource cts)
        {
            return Task.Run(async () =>
            {
                var pickup = orderRequest?.PickupAddress;
                var dropoff = orderRequest?.DropOffAddress;

                if (pickup != null && dropoff != null && pickup.HasValidCoordinate() && dropoff.HasValidCoordinate() && !cts.IsCancellationRequested)
                {
                    var estimate = await _fareEstimatorService.GetFareEstimate(pickup.Latitude, pickup.Longitude, dropoff.Latitude, dropoff.Longitude,
                        pickup.ZipCode, dropoff.ZipCode, orderRequest.Settings?.AccountNumber, orderRequest.Settings?.CustomerNumber,
                        vehicleType.ReferenceDataVehicleId, orderRequest.PickupDate);

                    if (estimate != null && !cts.IsCancellationRequested)
                    {
                        vehicleType.Estimate = estimate.Price;
                        vehicleType.Distance = estimate.Distance;
                        vehicleType.EstimateText = estimate.FormattedPrice ?? (estimate.Price.HasValue ? $"{estimate.Price:C}" : "");
                    }
                }

                vehicleType.SurchargeText = vehicleType.VehicleTypeSurcharge > 0 ? $"+ {vehicleType.VehicleTypeSurcharge:C} service charge" : "";
                vehicleType.IsLoading = false;
                return vehicleType;
            });
        }

        #endregion

        #region Start and messages

        async Task<bool> CheckPermissions()
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.LocationWhenInUse);
            return status == PermissionStatus.Granted;
        }

        /// <summary>
        /// Publishes the number of scheduled rides and, when no order is followed, follows the
        /// account's first active ride. A check still running makes a new one return.
        /// </summary>
        async void CheckForActiveOrders()
        {
            if (_checkForActiveOrdersTimerActive)
            {
                return;
            }

            _checkForActiveOrdersTimerActive = true;
            try
            {
                var activeOrders = await _orderService.GetActiveOrderStatus();
                if (activeOrders != null)
                {
                    int schedRidesCount = activeOrders.Count(o => o.IBSStatusId != null && o.IBSStatusId.ToLower() == "wossched");
                    var activeOrder = activeOrders.FirstOrDefault(o => o.IBSStatusId != null && o.IBSStatusId.ToLower() != "wossched");

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Count = schedRidesCount;
                        MessagingCenter.Send(this, "RideScheduled", schedRidesCount);

                        if (activeOrder != null && _orderId == Guid.Empty)
                        {
                            OrderStatusUpdater(activeOrder);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                _checkForActiveOrdersTimerActive = false;
            }
        }

        /// <summary>
        /// The start card's bounds are read again for the new display. The constructor calls this
        /// with null arguments.
        /// </summary>
        private void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            OnPropertyChanged("StartInfoCardSize");
        }

        /// <summary>
        /// The airport page's notes become the notes of the order.
        /// </summary>
        private void OnOrderNotesChange(string notes)
        {
            Notes = notes;
        }

        /// <summary>
        /// Saved settings change the greeting and the payment shown.
        /// </summary>
        private async void OnUserSettingsChangedReceived()
        {
            await SetupScreenText();
        }

        /// <summary>
        /// The server refused the session: the background refreshes stop and the user signs in
        /// again. Later refusals of the same session find it cleared and do nothing.
        /// </summary>
        private void OnUserUnauthorized()
        {
            if (!_settingsService.SessionIdSetting.HasValue())
            {
                return;
            }

            _loadVehiclesTimerActive = false;
            _orderId = Guid.Empty;
            _settingsService.SessionIdSetting = null;

            Device.BeginInvokeOnMainThread(async () =>
            {
                await NavigationService.NavigateToAsync<LoginViewModel>();
            });
        }

        #endregion
    }
}
