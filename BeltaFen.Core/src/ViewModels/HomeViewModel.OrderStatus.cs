/*
 * Validates a new order and then follows a placed order through its life cycle on the home screen.
 * OrderStatusUpdater takes the first status, pins the order's pickup and destination, and starts a
 * five-second poll. The poll runs RefreshStatus on the main thread for as long as _orderId is not
 * Guid.Empty. RefreshStatus reloads the order and its status, fills the driver, vehicle and
 * distance labels, and branches on the status string to move the map, ask for a rating, show
 * dialogs or schedule a reminder. Its terminal branches call ResetOrderInfo, which empties
 * _orderId and so ends the poll on its next tick; the remaining handlers cancel an order, report
 * the cancellation, and take pickup and destination picks from search results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BeltaFen.Core.LocalIzation;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Contracts.Services.General;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using System.Net.NetworkInformation;
using BeltaFen.Core.Contracts.Services.Data;
using Plugin.Connectivity.Abstractions;
using Plugin.LocalNotifications;
using Xamarin.Essentials;
using Device = Xamarin.Forms.Device;
using BeltaFen.Core.Exceptions;
using Newtonsoft.Json;
using Plugin.LocalNotifications.Abstractions;
using System.Text.RegularExpressions;

namespace BeltaFen.Core.ViewModels
{
    public partial class HomeViewModel : ViewModelBase
    {
        /// <summary>
        /// Runs every check without stopping at the first failure, so several dialogs can appear in
        /// turn; each failed check only clears IsValid. The distance and pickup-time checks run
        /// only when the drop-off has a valid coordinate, and the promo check needs the user's
        /// charge type to be card on file. Example: a pickup and drop-off 200 m apart give 0.2 km ×
        /// 1000 = 200, which is at most 250, so the distance dialog shows and false is returned.
        /// </summary>
        public async Task<bool> ValidateOrder()
        {

            // Loaded first so the promo check below has the user's charge type; it is fetched even
            // when no promo code is set.
            UserSettingsResponse userSettings = await _userSettingsDataService.GetUserSettingsAsync();



            // Reset on each call, so a failure from an earlier validation does not carry over.
            IsValid = true;
            if (DropoffAddress.HasValidCoordinate())
            {
                var pickupLocation = new Location()
                {
                    Latitude = PickupAddress.Latitude,
                    Longitude = PickupAddress.Longitude
                };
                var dropOffLocation = new Location()
                {
                    Latitude = DropoffAddress.Latitude,
                    Longitude = DropoffAddress.Longitude
                };

                // The limit is in metres whatever the DistanceFormat setting, so the distance is
                // taken in kilometres and multiplied by 1000.
                var distance = Location.CalculateDistance(pickupLocation, dropOffLocation, DistanceUnits.Kilometers) * 1000;

                // The test is inclusive, so addresses exactly 250 m apart still fail.
                if (distance <= 250)
                {
                    await DialogService.ShowDialog("Pickup and Destination address must be greater that 250 meters apart.", AppResources.ErrorCreatingOrderTitle, "Ok");
                    IsValid = false;
                }

                // The delay in minutes is read only to fill in the message; the date rule itself
                // lives in ValidatePickupDate.
                if (!await ValidatePickupDate())
                {
                    int futureBookingDelay = await _systemSettingsDataService.GetSettingValueAsync<int>("BeltaFen.FutureBookingDelay");
                    await DialogService.ShowDialog(string.Format("Future booking time must be {0} min greater than now.", futureBookingDelay), AppResources.ErrorCreatingOrderTitle, "Ok");
                    IsValid = false;
                }
            }

            // This check runs whether or not a drop-off is set.
            if (PromoCode.HasValue())
            {
                if (userSettings.Settings.ChargeTypeId != ChargeTypes.CardOnFile.Id)
                {
                    // Unlike the checks above, this failure is reported through the ErrorMessage
                    // event rather than a dialog, so the listening view decides how to show it.
                    ErrorMessage.Invoke(this, new ErrorMessageEventArgs
                    {
                        Title = AppResources.ErrorCreatingOrderTitle,
                        Message = AppResources.PromoMustUseCardOnFileMessage,
                        IsError = true,
                    });
                    IsValid = false;
                }
            }

            return IsValid;
        }

        /// <summary>
        /// Receives a status for a new or restored order and shows the waiting state at once. For
        /// any status other than the scheduled one, it marks the ride as created, loads the order
        /// and drops the pickup and destination pins. It then starts the polling timer only if none
        /// is running; later calls just update _orderId, and the running timer picks up the new id.
        /// </summary>
        async void OrderStatusUpdater(OrderStatusDetail orderStatusDetail)
        {
            OrderStatusText = "Waiting";
            OrderStatusUnit = "";
            ShowStatusProgress = true;

            if (StatusChange != null)
            {
                // The comparison is case-insensitive, so any casing of the scheduled status skips
                // this block; a null detail or a null status skips it as well.
                if (orderStatusDetail?.IBSStatusId != null && orderStatusDetail?.IBSStatusId?.ToLower() != "wossched")
                {
                    try
                    {
                        StatusChange(this, new StatusChangedEventArgs { ShowOrderStatus = true });
                        MessagingCenter.Send(this, "RideCreated", 0);
                        _orderId = orderStatusDetail.OrderId;
                        OrderStatus = orderStatusDetail.IBSStatusId;
                        // The order is reloaded by id so the pins use the addresses stored with
                        // the order.
                        Order = await _orderService.GetOrder(_orderId);
                        AddressType = OrderAddressType.None;
                        if (Order != null && Order.PickupAddress != null)
                        {
                            await AddMapPin(MapPinType.Pickup, new Location(Order.PickupAddress.Latitude, Order.PickupAddress.Longitude), false, Order.PickupAddress.FriendlyName, Order.PickupAddress.StreetAddress);
                        }

                        // The destination pin is added only when the drop-off has coordinates,
                        // since an order may have no drop-off.
                        if (Order != null && Order.DropOffAddress != null && Order.DropOffAddress.HasLatLng)
                        {
                            await AddMapPin(MapPinType.Destination, new Location(Order.DropOffAddress.Latitude, Order.DropOffAddress.Longitude), false, Order.DropOffAddress.FriendlyName, Order.DropOffAddress.StreetAddress);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Errors here are logged and not shown, so control still reaches the timer
                        // setup below.
                        ex.LogError();
                        Order.LogError();
                        orderStatusDetail.LogError();
                    }
                }
            }

            // A scheduled order is polled as well, so RefreshStatus schedules its reminder and
            // resets the screen.
            _orderId = orderStatusDetail?.OrderId ?? _orderId;

            // Keeps a second timer from starting; the running one already polls whatever _orderId
            // now holds.
            if (_orderStatusUpdaterTimerActive)
            {
                return;
            }

            _orderStatusUpdaterTimerActive = true;
            // The callback runs every 5 seconds. Returning false stops Device.StartTimer, so
            // polling ends on the first tick after _orderId becomes Guid.Empty, as ResetOrderInfo
            // and a successful cancel do. The flag is cleared in the same expression, so a later
            // call can start a fresh timer.
            Device.StartTimer(TimeSpan.FromSeconds(5), () =>
            {

                if (_orderId != Guid.Empty)
                {
                    // RefreshStatus sets bindable properties, so it is posted to the main thread.
                    // Because it is async void, the timer does not wait for it, and a slow pass
                    // can still be running when the next tick posts another.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        RefreshStatus();
                    });
                }

                return _orderStatusUpdaterTimerActive = _orderId != Guid.Empty;
            });
        }

        /// <summary>
        /// One polling pass. It reads the status detail and the order for _orderId and copies them
        /// into bindable properties, then acts on the status string in two stages. The if chain
        /// compares lowercased values and drives the map, navigation and dialogs. The switch after
        /// it compares exact strings and sets which controls are enabled and what the status labels
        /// say. If the detail is null or its OrderId is empty, only the order-derived fields above
        /// that check are updated.
        /// </summary>
        async void RefreshStatus()
        {

            // Hidden on every pass, so the loading page from the booking flow does not stay up
            // once polling starts.
            DependencyService.Get<BeltaFen.Core.Contracts.Services.General.ILoadingPageService>().HideLoadingPage();

            Console.WriteLine($"Begin order status refresh for order: {_orderId}");
            _orderStatusDetail = await _orderService.GetOrderStatus(_orderId);

            Order = await _orderService.GetOrder(_orderId);
            // Both card on file and charge type id 7 make isCreditCard true, which is what enables
            // tip changes in the switch below.
            bool isCreditCard = Order?.Settings.ChargeTypeId == ChargeTypes.CardOnFile.Id
                || Order?.Settings.ChargeTypeId == 7;

            if(Order != null)
            {
                ChargeTypeId = Order.Settings.ChargeTypeId.Value;
                // The promo code is kept only for card-on-file orders and cleared for any other
                // charge type, in line with the promo rule in ValidateOrder.
                PromoCode = ChargeTypeId == ChargeTypes.CardOnFile.Id ?
                    Order.PromoCode : "";
            }


            // A zero latitude or longitude counts as a missing pickup, so it is replaced with the
            // order's own pickup when the order was found.
            if (Order != null && (PickupAddress.Latitude == 0.0 || PickupAddress.Longitude == 0.0))
            {
                PickupAddress = Order.PickupAddress;
            }

            if (_orderStatusDetail != null && _orderStatusDetail.OrderId != Guid.Empty)
            {
                // Missing values become empty strings, so bound labels get text rather than null.
                DriverName = _orderStatusDetail.DriverInfos.FullName.HasValue() ?
                    _orderStatusDetail.DriverInfos.FullName : "";

                // A vehicle number of "0" is treated as no vehicle and shown empty.
                VehicleNumber = (_orderStatusDetail.VehicleNumber.HasValue() && _orderStatusDetail.VehicleNumber != "0") ?
                    _orderStatusDetail.VehicleNumber : "";

                DisplayOrderId = _orderStatusDetail.DisplayOrderId.HasValue() ? _orderStatusDetail.DisplayOrderId : "";

                // Digits and hyphens are stripped from the make, so "Toyota-2019" becomes
                // "Toyota". Each part falls back to an empty string, so with nothing known
                // VehicleDetail holds only the spaces and dash of the template.
                var vehicleMake = Regex.Replace(_orderStatusDetail.DriverInfos.VehicleMake?? "", @"[\d-]", string.Empty);
                var vehicleModel = _orderStatusDetail.DriverInfos.VehicleModel ?? "";
                var vehicleColor = _orderStatusDetail.DriverInfos.VehicleColor ?? "";
                var vehicleRegoNumber = _orderStatusDetail.DriverInfos.VehicleRegistration ?? "";

                VehicleDetail =  $"{vehicleMake} {vehicleModel} - {vehicleColor}";

                // When the registration is empty, RegistrationPlates keeps its earlier value and
                // only RegistrationExists is cleared.
                if (!vehicleRegoNumber.IsNullOrEmpty())
                {
                    RegistrationPlates = vehicleRegoNumber;
                    RegistrationExists = true;
                }
                else
                {
                    RegistrationExists = false; 
                }

                Console.WriteLine("Driver Photo URL: {0}", _orderStatusDetail.DriverInfos.DriverPhotoUrl);
                // The photo is built only once per ride, while DriverPhoto is null. On later polls
                // the else branch only raises ShowDriverPhoto's change; that follows DriverPhoto,
                // so a photo already set stays shown.
                if (_orderStatusDetail.DriverInfos.DriverPhotoUrl != null && DriverPhoto == null)
                {
                    // The photo is cached for five minutes.
                    DriverPhoto = new UriImageSource
                    {
                        Uri = new Uri(_orderStatusDetail.DriverInfos.DriverPhotoUrl),
                        CachingEnabled = true,
                        CacheValidity = new TimeSpan(0, 5, 0),
                    };
                    ShowDriverPhoto = true;
                }
                else
                {
                    ShowDriverPhoto = false;
                }

                // IsMessageTaxiVisible is raised here so its binding re-reads it after the status
                // changes.
                OrderStatus = _orderStatusDetail.IBSStatusId;
                OnPropertyChanged("IsMessageTaxiVisible");
                Console.WriteLine("Order status : " + OrderStatus);

                // COF confirmation
                if (Order != null && Order.Settings.ChargeTypeId == ChargeTypes.CardOnFile.Id
                    && OrderStatus != null
                    && OrderStatus.ToLower() == "wosloaded"
                    && !_shownCOFConfirm)
                {
                    // This block runs only once, since _shownCOFConfirm is set at its end. It
                    // needs a card-on-file order in the loaded status, a confirmation not yet
                    // shown, and the payment setting that asks for the prompt.
                    if (_paymentSettings.PromptForCardOnFileConfirmation)
                    {
                        UserSettingsResponse userSettings = await _userSettingsDataService.GetUserSettingsAsync();

                        // The message combines the vehicle number with the last four digits of the
                        // user's default card.
                        ConfirmationCOFText =
                            string.Format(AppResources.CreditCardConfirmationActual_Message, _orderStatusDetail.VehicleNumber, userSettings.DefaultCreditCard.Last4Digits);

                        ShowConfirmCOF = true;

                        // A local notification carries the same text as the on-screen prompt.
                        CrossLocalNotifications.Current.Show(AppResources.CreditCardConfirmationWarning_Title, ConfirmationCOFText);


                        // Any running unpairing timer is stopped before a new one replaces it, so
                        // only one can fire.
                        if (UnpairingTimer != null && UnpairingTimer.Enabled)
                        {
                            UnpairingTimer.Stop();
                        }


                        if (_paymentSettings == null)
                        {
                            _paymentSettings = await _paymentSettingsService.GetPaymentSettingsAsync();
                        }

                        // UnpairingTimeOut is in seconds and is turned into milliseconds: 30 gives
                        // a 30,000 ms timer. With AutoReset false it fires once;
                        // System.Timers.Timer raises Elapsed on a thread-pool thread, where
                        // UnpairingTimerElapsed hides the prompt and runs UnpairWorkflow.
                        UnpairingTimer = new System.Timers.Timer(_paymentSettings.UnpairingTimeOut * 1000);
                        UnpairingTimer.Elapsed += UnpairingTimerElapsed;
                        UnpairingTimer.AutoReset = false;
                        UnpairingTimer.Enabled = true;
                        _shownCOFConfirm = true;
                    }
                }

                // Order status changed ...
                if (OrderStatus != null)
                {
                    // The vehicle is tracked only in the assigned and loaded states, and only when
                    // the detail has both vehicle coordinates.
                    if ((OrderStatus.ToLower() == "wosassigned"
                        || OrderStatus.ToLower() == "wosloaded")
                        && _orderStatusDetail.VehicleLatitude != null
                        && _orderStatusDetail.VehicleLongitude != null)
                    {
                        StatusChange(this, new StatusChangedEventArgs { ShowOrderStatus = true });

                        // Update vehicle position on map and calculate duration based on pickup address
                        UpdateVehiclePin(_orderStatusDetail.VehicleLatitude.Value, _orderStatusDetail.VehicleLongitude.Value, _orderStatusDetail.VehicleNumber);
                        VehiclePosition = new Position(_orderStatusDetail.VehicleLatitude.Value, _orderStatusDetail.VehicleLongitude.Value);

                        // A missing drop-off is replaced with a 0,0 address. The loaded branch
                        // below reads that as no destination and skips the distance.
                        if (Order.DropOffAddress == null)
                        {
                            Order.DropOffAddress = new Address();
                            Order.DropOffAddress.Latitude = 0.0;
                            Order.DropOffAddress.Longitude = 0.0;
                        }

                        double distance = 0.0;
                        if (OrderStatus.ToLower() == "wosassigned")
                        {
                            StatusChange(this, new StatusChangedEventArgs { ShowOrderStatus = true });
                            // only update the vechile position to reduce lag time
                            await RemovePin(MapPinType.Vehicle);
                            await AddMapPin(MapPinType.Vehicle, new Location(_orderStatusDetail.VehicleLatitude.Value, _orderStatusDetail.VehicleLongitude.Value), false, null, null);

                            // Directions are requested at most once per 60 seconds. The
                            // five-second polls in between keep the last DistanceFromUser.
                            if (DateTime.Now.Subtract(_lastAssignedETACheck).TotalSeconds >= 60)
                            {
                                _lastAssignedETACheck = DateTime.Now;
                                // The route runs between the pickup and the vehicle's current
                                // position; its duration becomes the minutes-away figure.
                                GeoDirection directionResponse = await _directionDataService.GetDirectionsAsync
                                    (
                                    PickupAddress.Latitude, PickupAddress.Longitude,
                                    _orderStatusDetail.VehicleLatitude.Value, _orderStatusDetail.VehicleLongitude.Value
                                    );

                                if (directionResponse != null && directionResponse.Duration != null)
                                {
                                    TimeSpan duration = TimeSpan.FromSeconds(Convert.ToDouble(directionResponse.Duration));
                                    // Shows the whole-minutes part plus one as two digits, with 1
                                    // for anything under 60 s. For example, 125 s is 2 min 5 s and
                                    // shows "03", 120 s also shows "03", and 45 s shows "01".
                                    DistanceFromUser = string.Format("{0:D2}", (directionResponse.Duration >= 60) ? duration.Minutes + 1 : 1);
                                }

                                try
                                {
                                    // Analytics failures are swallowed so they cannot end the
                                    // refresh.
                                    _firebaseAnalyticsService.SendMapsAPIEvent("Directions", "RefreshStatus", _directionDataService.GetApiKey());
                                }
                                catch (Exception)
                                {
                                }
                            }

                            // Asks the map to frame both the vehicle and the pickup.
                            VisibleRegionChangedEvent?.Invoke(this,
                                new VisibleRegionChangedEventArgs
                                {
                                    Latitude1 = _orderStatusDetail.VehicleLatitude.Value,
                                    Longitude1 = _orderStatusDetail.VehicleLongitude.Value,
                                    Latitude2 = Order.PickupAddress.Latitude,
                                    Longitude2 = Order.PickupAddress.Longitude
                                });

                            // The bottom drawer is pulled up once, and the flag is then cleared so
                            // later polls leave it alone.
                            if (ShowBookingDetailsAnimation)
                            {
                                PullUpDrawerEvent?.Invoke(this, new PullUpBottomDrawerEventArgs() { pullUpDrawer = true });
                                ShowBookingDetailsAnimation = false;
                            }
                        }
                        else
                        {
                            // In the loaded state the distance runs from the vehicle to the
                            // drop-off. It is skipped when either drop-off coordinate is nearly
                            // zero, which includes the 0,0 placeholder set above.
                            if (!((Order.DropOffAddress.Latitude.NearlyEqual(0) ||
                                  Order.DropOffAddress.Longitude.NearlyEqual(0))))
                            {
                                // The distance is computed in the unit the label below names.
                                distance = _locationService.CalculateDistance
                                    (
                                    new Location(_orderStatusDetail.VehicleLatitude.Value, _orderStatusDetail.VehicleLongitude.Value),
                                    new Location(Order.DropOffAddress.Latitude, Order.DropOffAddress.Longitude),
                                    _distanceUnits == DistanceFormat.Km ? DistanceUnits.Kilometers : DistanceUnits.Miles
                                    );

                                VisibleRegionChangedEvent?.Invoke(this,
                                    new VisibleRegionChangedEventArgs
                                    {
                                        Latitude1 = _orderStatusDetail.VehicleLatitude.Value,
                                        Longitude1 = _orderStatusDetail.VehicleLongitude.Value,
                                        Latitude2 = Order.DropOffAddress.Latitude,
                                        Longitude2 = Order.DropOffAddress.Longitude
                                    });

                                // One decimal place, so 3.456 becomes "3.5". The unit label set
                                // here can be replaced by the switch below when the status matches
                                // its exact casing.
                                DistanceFromUser = $"{distance:0.0}";
                                OrderStatusUnit = ((_distanceUnits == DistanceFormat.Km) ? "KM away" : "miles away");
                            }
                        }
                    }
                    else if (_orderId != Guid.Empty
                        && (OrderStatus.ToLower() == "wosunloadXXX" || (OrderStatus.ToLower() == "wosdone")))
                    {
                        // The id is copied before ResetOrderInfo empties _orderId, because the
                        // rating page needs it.
                        var orderId = _orderId.ToString();
                        ResetOrderInfo();

                        // The rating page opens only when ratings are enabled and it is not
                        // already on top. After the reset, polling stops, so this runs once per
                        // ride.
                        if (!string.IsNullOrEmpty(orderId)
                        && _systemSettingsDataService.GetSettingValue<bool>("RatingEnabled")
                        && NavigationService.GetTopViewType() != typeof(Views.RatingView))
                        {
                            CrossLocalNotifications.Current.Show("Notice", "Please rate your ride");
                            await NavigationService.NavigateToAsync<RatingViewModel>(orderId);
                        }
                    }
                    else if (OrderStatus != null && OrderStatus.ToLower() == "woscancelled_done")
                    {
                        // The reset runs before the dialog, so polling stops while the user reads
                        // the message.
                        ResetOrderInfo();
                        await DialogService.ShowDialog
                            (
                                string.Format(AppResources.ServiceError_ErrorCreatingOrderMessage,
                                _systemSettingsDataService.GetSettingValue<string>("BeltaFen.ApplicationName"), _systemSettingsDataService.GetSettingValue<string>("DefaultPhoneNumberDisplay")),
                                OrderStatusDetail.IBSStatusDescription,
                                AppResources.OkButtonText
                            );
                    }
                    else if (OrderStatus != null && OrderStatus.ToLower() == "wosunload" && _orderStatusDetail.FareAvailable)
                    {
                        // The fare, formatted as currency, replaces the distance, and "cost"
                        // becomes the unit. _orderId is kept, so polling continues until a later
                        // status resets it.
                        MessagingCenter.Send(this, "RideComplete", 1);
                        PromoCode = "";
                        RemovePin(MapPinType.Destination);
                        DistanceFromUser = (Order != null && Order.Fare.HasValue) ? $"{Order.Fare:C}" : "";
                        OrderStatusUnit = "cost";
                    }

                    else if (OrderStatus != null && OrderStatus.ToLower() == "wossched")
                    {
                        // The notification is built from Order before the reset. This throws if
                        // the order is null.
                        CreateScheduledNotification(Order);
                        ResetOrderInfo();
                        // RideScheduled is sent after the reset, which has already sent
                        // RideComplete.
                        MessagingCenter.Send(this, "RideScheduled", 1);
                    }
                    else if (OrderStatus != null && OrderStatus.ToLower() == "wosnoshow")
                    {
                        // As with cancellation, the reset runs before the dialog is awaited.
                        ResetOrderInfo();
                        await DialogService.ShowDialog(
                            _orderStatusDetail.IBSStatusDescription + " " +
                            string.Format(AppResources.ServiceError_ErrorCreatingOrderMessage,
                                _systemSettingsDataService.GetSettingValue<string>("BeltaFen.ApplicationName"), _systemSettingsDataService.GetSettingValue<string>("DefaultPhoneNumberDisplay"))
                            , AppResources.Error, AppResources.OkButtonText);
                    }
                }

                // Only the exact string "wosWAITING" turns the progress indicator on here,
                // although the default case below also turns it on.
                if (OrderStatus != null && OrderStatus.Equals("wosWAITING"))
                {
                    ShowStatusProgress = true;
                }
                else
                {
                    ShowStatusProgress = false;
                }

                // The cases are exact, case-sensitive strings, so a status in any other casing
                // takes the default case. SetCanUnpair is not awaited, so CanUnpair can change
                // after this pass has finished.
                switch (OrderStatus)
                {
                    case "wosASSIGNED":
                        SetCanUnpair();
                        CanChangeTip = isCreditCard ? true : false;
                        CanMessageDriver = true;
                        ShowOrderCancelButton = true;
                        OrderStatusText = "Assigned";
                        OrderStatusUnit = "minutes away";

                        break;
                    case "wosARRIVED":
                        SetCanUnpair();
                        CanChangeTip = isCreditCard ? true : false;
                        CanMessageDriver = true;
                        ShowOrderCancelButton = true;
                        OrderStatusText = "Arrived";
                        DistanceFromUser = "";
                        OrderStatusUnit = "";
                        break;
                    case "wosWAITING":
                        SetCanUnpair();
                        CanChangeTip = isCreditCard ? true : false;
                        CanMessageDriver = false;
                        ShowOrderCancelButton = true;
                        OrderStatusText = "Waiting";
                        OrderStatusUnit = "";
                        break;
                    case "wosLOADED":
                        SetCanUnpair();
                        CanChangeTip = isCreditCard ? true : false;
                        CanMessageDriver = true;
                        ShowOrderCancelButton = false;
                        OrderStatusText = "In vehicle";
                        OrderStatusUnit = (_distanceUnits == DistanceFormat.Km) ? "KM to destination" : "miles to destination";
                        break;
                    // Once the ride is complete, unpairing, tips, messaging and cancelling are all
                    // turned off.
                    case "wosUNLOAD":
                        CanUnpair = false;
                        CanChangeTip = false;
                        CanMessageDriver = false;
                        ShowOrderCancelButton = false;
                        OrderStatusText = "Complete";
                        break;
                    case "wosDONE":
                        CanUnpair = false;
                        CanChangeTip = false;
                        CanMessageDriver = false;
                        ShowOrderCancelButton = false;
                        OrderStatusText = "Complete";
                        break;
                    case "wosSCHED":
                        SetCanUnpair();
                        CanChangeTip = false;
                        CanMessageDriver = false;
                        ShowOrderCancelButton = true;
                        OrderStatusText = "Scheduled";
                        OrderStatusUnit = "for";
                        break;
                    // A no-show allows unpairing directly, without the pairing lookup in
                    // SetCanUnpair.
                    case "wosNOSHOW":
                        CanUnpair = true;
                        CanChangeTip = false;
                        CanMessageDriver = false;
                        ShowOrderCancelButton = true;
                        OrderStatusText = "No Show";
                        break;
                    // Any unlisted status is shown as waiting with the progress indicator and no
                    // cancel button.
                    default:
                        ShowOrderCancelButton = false;
                        SetCanUnpair();
                        CanChangeTip = isCreditCard ? true : false;
                        CanMessageDriver = false;
                        OrderStatusText = "Waiting";
                        OrderStatusUnit = "";
                        ShowStatusProgress = true;
                        break;
                }
            }
            Console.WriteLine("End order status refresh for order: {0}", _orderId);

        }

        /// <summary>
        /// Builds reminder text from the pickup address, the pickup date and time in short culture
        /// formats, and the drop-off, then schedules it for the pickup time. A missing drop-off
        /// leaves the destination blank at the end of the message, while the pickup address must be
        /// present.
        /// </summary>
        void CreateScheduledNotification(Order order)
        {

            string pickupLocation = order.PickupAddress.AddressLine;
            string  pickUpDate = order.PickupDate.ToShortDateString();
            string pickupTIme = order.PickupDate.ToShortTimeString();
            string destination = order.DropOffAddress?.AddressLine;
            string title = "You have scheduled a ride";
            string message = "A ride has been scheduled to pick you up from " + pickupLocation + "\nYour driver will arrive at " + pickupTIme + " on " + pickUpDate + " \nAnd will be dropping you off at "+ destination;

            notificationManager.ScheduleNotification(title, message, order.PickupDate);
         }


        /// <summary>
        /// Clears the ride's state and returns the map to its start. Emptying _orderId is what
        /// stops the polling timer on its next tick. Because this method is async void, callers go
        /// on before the last-known location arrives and ResetMapScreen runs.
        /// </summary>
        async void ResetOrderInfo()
        {
            MessagingCenter.Send(this, "RideComplete", 1);
            _orderId = Guid.Empty;
            DriverPhoto = null;
            PromoCode = "";
            VehicleNumber = "";
            DriverName = "";
            DistanceFromUser = "";
            Notes = "";

            StatusChange(this, new StatusChangedEventArgs { ShowOrderStatus = false });

            // The map is recentred on the device's last known location. If none is known,
            // UserPosition keeps its current value.
            UserLocation = await Geolocation.GetLastKnownLocationAsync();

            if (UserLocation != null)
            {
                UserPosition = UserLocation.ToPostion();
            }

            ResetMapScreen();
        }

        /// <summary>
        /// Unpairing is allowed only while a pairing record exists and the current UTC time has not
        /// passed the detail's UnpairingTimeOut. With an empty _orderId, nothing is fetched and
        /// CanUnpair keeps its value.
        /// </summary>
        async void SetCanUnpair()
        {
            if (_orderId != Guid.Empty)
            {
                var orderPairingDetail = await _orderService.GetOrderPairing(_orderId);
                CanUnpair = orderPairingDetail != null && OrderStatusDetail != null &&
                    DateTime.UtcNow <= OrderStatusDetail.UnpairingTimeOut;

            }
        }

        /// <summary>
        /// Fires once after the card-on-file prompt times out: the prompt is hidden and the unpair
        /// flow runs.
        /// </summary>
        async void UnpairingTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            ShowConfirmCOF = false;
            await UnpairWorkflow();
        }

        /// <summary>
        /// Cancels any pending vehicle and vehicle-type requests through their cancellation sources
        /// before the map is reset.
        /// </summary>
        async void OnVehicleSelectionCancell(object obj)
        {
            if (ctsSelectedVehicle != null)
                ctsSelectedVehicle.Cancel();


            if (ctsVehcileTypes != null)
                ctsVehcileTypes.Cancel();

            ResetMapScreen();
        }

        /// <summary>
        /// Asks the service to cancel _orderId while the loading page is up. On success it clears
        /// the id, which stops polling, and keeps it in _cancelledOrderId for
        /// SendFirebaseCancelledEvent, then reads whether to show the feedback prompt. A false
        /// result shows a generic error, and a ResponseStatusException shows the ErrorCode from its
        /// JSON body. The finally block hides the loading page on every path, including the early
        /// return.
        /// </summary>
        async void OnOrderCancel(object obj)
        {

            DependencyService.Get<ILoadingPageService>().ShowLoadingPage();
            try
            {

                // The pickup pin is removed before the cancel request, so it is gone even if
                // cancelling fails.
                RemovePin(MapPinType.Pickup);

                if (await _orderService.CancelOrder(_orderId))
                {
                    OrderStatus = "";
                    _cancelledOrderId = _orderId;
                    _orderId = Guid.Empty;

                    ResetMapScreen();

                    bool showCancelledRideFeedback = await _systemSettingsDataService.GetSettingValueAsync<bool>("GetCancelFeedBack");
                    ShowCancelledRideFeedback = showCancelledRideFeedback;

                    return;
                }

                await DialogService.ShowDialog(AppResources.StatusConfirmCancelRideError,
                AppResources.StatusConfirmCancelRideErrorTitle,
                 AppResources.OkButtonText);


            }
            catch (ResponseStatusException exception)
            {
                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                var responseStatus = JsonConvert.DeserializeObject<ResponseStatus>(exception.Content);
                await DialogService.ShowDialog(
                                        responseStatus.ErrorCode, 
                                        "Cancel Order Error", 
                                        AppResources.OkButtonText);
            }
            finally
            {
                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
            }

        }

        /// <summary>
        /// Sends the order_cancelled event with the cancelled id and any feedback comment, then
        /// clears the comment. Tracking errors are swallowed, and the feedback panel is closed
        /// either way.
        /// </summary>
        public void SendFirebaseCancelledEvent()
        {
            try
            {
                // The tracker is resolved on each call rather than held from construction.
                _eventTracker = DependencyService.Get<IEventTracker>();
                var eventParameters = new Dictionary<string, string>
                    {
                        { "order_id", _cancelledOrderId.ToString() }
                    };

                if (CancelledRideFeedbackComment != null)
                {
                    eventParameters.Add("feedback_comment", CancelledRideFeedbackComment);
                }

                _eventTracker.SendEvent("order_cancelled", eventParameters);
                CancelledRideFeedbackComment = null;

            }
            catch (Exception)
            {
            }

            ShowCancelledRideFeedback = false;
        }

        /// <summary>
        /// Handles a pick from the destination search. It fixes the address's coordinates, stores
        /// DropoffAddress, adds destination and pickup pins, centres the map and moves on to
        /// vehicle selection. A null selection returns early, but AddressType has already been set
        /// to Destination by then.
        /// </summary>
        async void OnDropoffAddressSelected(object obj)
        {
            AddressType = OrderAddressType.Destination;

            var eventArgs = obj as SelectedItemChangedEventArgs;
            if (eventArgs.SelectedItem == null)
            {
                return;
            }

            var address = eventArgs.SelectedItem as Address;
            address = await FixLatLngAsync(address);

            DropoffAddressText = address.FriendlyName;
            DropoffAddress = address.Copy();

            Pins.Add(new MapPin
            {
                Id = (MapPinType.Destination).ToString(),
                MarkerId = (MapPinType.Destination).ToString(),
                Address = DropoffAddress.FullAddress,
                MapPinType = MapPinType.Destination,
                Label = "Destination",
                Position = new Position(DropoffAddress.Latitude, DropoffAddress.Longitude)

            });

            Pins.Add(new MapPin
            {
                Id = (MapPinType.Pickup).ToString(),
                MarkerId = (MapPinType.Pickup).ToString(),
                Address = PickupAddress.FullAddress,
                MapPinType = MapPinType.Pickup,
                Label = "Pickup",
                Position = new Position(PickupAddress.Latitude, PickupAddress.Longitude)
            });

            // Pins is raised once after both adds so the map redraws with the pair.
            OnPropertyChanged("Pins");

            MessagingCenter.Send(this, "CenterMap");

            GotoVehicleSelection(null);

            // Clearing the selection means that picking the same row again raises a new selection
            // change.
            DestinationSelectedItem = null;

            ChangeToText = address.FriendlyName;


            ShowStartInfoCard = false;
            // This is always false here, because ShowStartInfoCard was cleared on the line before.
            ShowPickupTriangle = ShowStartInfoCard && !ShowSearchResults;

            GreetingLabel = "Select your vehicle type";
        }


        /// <summary>
        /// Handles a pick from the pickup search. It fixes the coordinates, moves the user position
        /// there and sets the labels that show the pickup. A null selection returns early, after
        /// AddressType has already been set to Pickup.
        /// </summary>
        async void OnPickupAddressSelected(object obj)
        {
            AddressType = OrderAddressType.Pickup;

            var eventArgs = obj as SelectedItemChangedEventArgs;
            if (eventArgs.SelectedItem == null)
            {
                return;
            }

            var address = eventArgs.SelectedItem as Address;
            address = await FixLatLngAsync(address);

            UserLocation = new Location(address.Latitude, address.Longitude);
            PickupAddress = address.Copy();
            PickupAddressText = address.DisplayAddress;
            UserPosition = UserLocation.ToPostion();

            // FriendlyName falls back to DisplayAddress so the location label below has text.
            if (address.FriendlyName == null)
            {
                address.FriendlyName = address.DisplayAddress;
            }

            double distance = await _locationService.CalculateDistanceFromUserAsync(
            new Location(PickupAddress.Latitude, PickupAddress.Longitude), DistanceUnits.Kilometers);

            // A pickup within 0.01 km, or 10 m, of the device is shown as the current location.
            // Otherwise the friendly name is shown, and a name longer than 50 characters is cut to
            // its first 50 characters followed by "...".
            if (distance > 0.01)
            {
                MyLocationText = address.FriendlyName.Length > 50 ? address.FriendlyName.Substring(0, 50) + "..." : address.FriendlyName;
            }
            else
            {
                MyLocationText = "My Current Location";
            }


            ChangeFromText = MyLocationText;
            ShowSearchResults = false;
            ShowPickupTriangle = ShowStartInfoCard && !ShowSearchResults;

            MessagingCenter.Send(this, "UnfocusPickup");
        }

        /// <summary>
        /// Requires both the pickup and destination text before UpdateAddresses runs; if either is
        /// empty, a dialog is shown and the method stops. The dialogs are not awaited, so the
        /// method returns while they are still open.
        /// </summary>
        void OnUpdateChangeToAddress(object obj)
        {
            if (!ChangeFromText.HasValue())
            {
                DialogService.ShowDialog("Could not resolve the pickup location.", "Cannot Provide Booking", AppResources.OkButtonText);
                return;
            }

             if (!ChangeToText.HasValue())
             {
                 DialogService.ShowDialog("Could not resolve the destionation location.", "Cannot Provide Booking", AppResources.OkButtonText);
                 return;
             }
             UpdateAddresses();
        }
    }
}
