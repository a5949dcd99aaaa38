/*
 * Builds and submits a ride booking from the home screen's current selections, then hands the
 * server's order status to the status display. The flow has fixed stages: load and cache payment
 * settings, validate, prompt for card details when paying by stored card, fill the shared
 * orderRequest field from user settings and screen state, send a pre-validation, log an analytics
 * event, then create the order. Every failure path clears driver and order display state, and the
 * finally block always clears the busy flag and the loading page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

using Plugin.Messaging;
using Plugin.Connectivity;
using System.Runtime.CompilerServices;

using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Models;
using BeltaFen.Core.Services;
using BeltaFen.Core.Contracts.Services;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.LocalIzation;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Contracts.Services.Data;
using Acr.UserDialogs;

namespace BeltaFen.Core.ViewModels
{
	public partial class HomeViewModel : ViewModelBase
	{
        #region OrderSubmition
        /// <summary>
        /// Being async void, nothing above it can catch its exceptions, so every failure has to be
        /// handled by the catch blocks at the end of this method.
        /// </summary>
        public async void OrderRequest(object args)
        {
	        try
	        {
		        // Payment settings are fetched on the first booking only and kept in the field for
		        // later calls.
		        if (_paymentSettings == null)
			        _paymentSettings = await _paymentSettingsService.GetPaymentSettingsAsync();

		        await ValidateOrder();

		        // This throw lands in the general catch below, which resets the order info, shows
		        // the service error dialog and sends "OrderError".
		        if (!IsValid)
			        throw new Exception("Order invalid");

		        // Both stay empty unless a prompt below fills them, and cvv is sent on the request
		        // as is.
		        var cvv = "";
		        var zipCode = "";

		        var userSettings = await _userSettingsDataService.GetUserSettingsAsync();
		        var systemSettings = await _systemSettingsDataService.GetReferenceSettingsAsync();

		        // The vehicle type chosen on screen wins, and the user's saved vehicle type is the
		        // fallback.
		        var vehicleTypeId = _selectedVehicleType?.ReferenceDataVehicleId ?? userSettings.Settings.VehicleTypeId;

		        var useCardOnFile = ChargeTypeId == ChargeTypes.CardOnFile.Id;
		        var useAccount = ChargeTypeId == ChargeTypes.Account.Id;

		        if (useCardOnFile && _settingsService.WarnAboutCreditCard)
		        {
			        if (_paymentSettings.PromptForCardOnFileConfirmation)
				        await DialogService.ShowDialog(
						        string.Format(AppResources.CreditCardConfirmationWarning_Message, _paymentSettings.UnpairingTimeOut / 60),
						        AppResources.CreditCardConfirmationWarning_Title,
						        AppResources.OkButtonText
					        );
		        }

		        // Judopay always needs a CVV for card on file, whatever AskForCVVAtBooking says.
		        // Cancelling the prompt cancels the booking.
		        if (useCardOnFile && (_paymentSettings.AskForCVVAtBooking || _paymentSettings.PaymentMode == PaymentMethod.Judopay))
		        {
			        cvv = await DialogService.ShowPrompt($"Please provide the CVV for the following credit card ending with: {userSettings.DefaultCreditCard.Last4Digits}", "Credit Card Validation", AppResources.OkButtonText, AppResources.Cancel, InputType.Number);
			        // A null result means the prompt was cancelled, so the booking stops here; the
			        // finally block still runs.
			        if (cvv == null)
				        return;
		        }

		        // Unlike the CVV prompt, a cancelled or blank zip code does not stop the booking;
		        // the card is simply not updated.
		        if (useCardOnFile && _paymentSettings.PaymentMode == PaymentMethod.Judopay && userSettings.DefaultCreditCard.ZipCode.IsNullOrEmpty())
		        {
			        zipCode = await DialogService.ShowPrompt($"Please provide the credit card billing address zip code", "Zip Code Validation", AppResources.OkButtonText, AppResources.Cancel, InputType.Default);
			        if (!zipCode.IsNullOrEmpty())
			        {
				        // Spaces are stripped and letters upper-cased, so "ab1 2cd" is stored as
				        // "AB12CD".
				        var zipCodeUpper = zipCode.Replace(" ", "").ToUpper();
				        await _creditCardDataService.UpdateCreditCardZipCode(userSettings.DefaultCreditCard.CreditCardId, zipCodeUpper);
			        }
		        }

		        IsBusy = true;

		        // The request object lives in a field across calls, and an existing Id is kept
		        // rather than replaced.
		        if (orderRequest == null)
			        orderRequest = new CreateOrderRequest { Id = Guid.NewGuid() };

		        if (orderRequest.Id == Guid.Empty)
			        orderRequest.Id = Guid.NewGuid();

		        // Validate with the question
		        if (useAccount)
			        await CheckForQuestion();

		        // Only the two-letter language is sent, so a culture of fr-CA gives "fr".
		        var cultureInfo = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();

		        orderRequest.ClientLanguageCode = cultureInfo.TwoLetterISOLanguageName;
		        orderRequest.PromoCode = PromoCode;
		        orderRequest.Note = Notes;

		        // A pickup time less than ten minutes away is sent as no date. With the clock at
		        // 14:00, a pickup of 14:05 becomes null, while 14:15 is kept.
		        if (PickupDate < DateTime.Now.AddMinutes(10))
			        orderRequest.PickupDate = null;
		        else
			        orderRequest.PickupDate = PickupDate;

		        var bookingSettings = new BookingSettings
		        {
			        Name = userSettings.Settings.Name,
			        Phone = userSettings.Phone,
			        Passengers = userSettings.Settings.Passengers,
			        ChargeTypeId = ChargeTypeId,
			        ChargeType = "",
			        VehicleTypeId = vehicleTypeId,
			        LargeBags = 0,
			        Country = new Country { Code = "CA" },
	                ProviderId = userSettings.Settings.ProviderId,
			        AccountNumber = useAccount ? userSettings.Settings.AccountNumber : null,
			        CustomerNumber = useAccount ? userSettings.Settings.CustomerNumber : null
		        };

		        orderRequest.Cvv = cvv;
		        orderRequest.Settings = bookingSettings;
		        orderRequest.Payment = new PaymentSettings
		        {
			        PayWithCreditCard = useCardOnFile,
			        CreditCardId = useCardOnFile ? userSettings.DefaultCreditCard.CreditCardId : Guid.Empty,
			        TipAmount = 0,
	                TipPercent = userSettings.DefaultTipPercent.HasValue ? (double?)userSettings.DefaultTipPercent.Value : null
		        };

		        orderRequest.PickupAddress = PickupAddress;
		        // When there is no usable drop-off, an empty Address replaces it so DropOffAddress
		        // is never null; the analytics block below reads its AddressLine.
		        if (DropoffAddressText.HasValue() && DropoffAddress != null)
			        DropoffAddress.AddressLocationType = AddressLocationType.Unspecified;
		        else
			        DropoffAddress = new Address();

		        orderRequest.DropOffAddress = DropoffAddress;

		        // An estimate is attached only when the selected vehicle has both a distance and a
		        // price.
		        if (_selectedVehicle.Distance.HasValue && _selectedVehicle.Estimate.HasValue)
		        {
			        orderRequest.Estimate = new RideEstimate
			        {
				        Distance = _selectedVehicle.Distance.Value, Price = _selectedVehicle.Estimate
			        };
		        }

		        DependencyService.Get<ILoadingPageService>().ShowLoadingPage();

		        // Passing true requests a pre-validation, whose error response is checked only
		        // after the analytics event has been sent.
		        var newOrderValidation = await _orderService.ValidateOrder(orderRequest, true);

		        // Analytics failures are swallowed so they cannot stop the booking.
		        try
		        {
			        _eventTracker = DependencyService.Get<IEventTracker>();
			        var orderId = orderRequest.Id.ToString() ?? "no_order_id";
			        var pickupAddress = orderRequest.PickupAddress.AddressLine ?? "no_pickup_address_selected";
			        var dropoffAddress = orderRequest.DropOffAddress.AddressLine ?? "no_dropoff_address_selected";
			        var pickupDate = orderRequest.PickupDate != null
				        ? orderRequest.PickupDate.Value.Year + "/" + orderRequest.PickupDate.Value.Month + "/" + orderRequest.PickupDate.Value.Day
				        : "no_pickup_date_selected";
			        // Hours and minutes are not zero-padded, so 09:05 is logged as "9:5".
			        var pickupTime = orderRequest.PickupDate != null
				        ? orderRequest.PickupDate.Value.TimeOfDay.Hours + ":" + orderRequest.PickupDate.Value.Minute
				        : "no_pickup_time_selected";
			        var notes = orderRequest.Note ?? "no_notes_for_driver";

			        var analyticsDictionary = new Dictionary<string, string>
			        {
				        { "order_id", orderId },
				        { "pickup_address", pickupAddress },
				        { "dropoff_address", dropoffAddress },
				        { "pickup_date", pickupDate },
				        { "pickup_time", pickupTime },
				        { "notes_for_driver", notes }
			        };

			        _eventTracker.SendEvent("ride_booked", analyticsDictionary);
		        }
		        catch (Exception)
		        {
		        }

		        // Error from order validation prior to booking
		        // Not an exception, but an error response from the server
		        if (newOrderValidation.HasError)
		        {
			        // The loading page is hidden before the dialog so the message is visible; the
			        // finally block hides it again, which is harmless.
			        IsBusy = false;
			        DependencyService.Get<ILoadingPageService>().HideLoadingPage();
			        await DialogService.ShowDialog(newOrderValidation.Message, "Order Create Error", AppResources.OkButtonText);
			        MessagingCenter.Send(this, "RideComplete", 1);

			        // Clearing the order id and driver fields, hiding the status panel and
			        // resetting the map return the screen to its pre-booking state.
			        _orderId = Guid.Empty;
			        DriverPhoto = null;
			        Notes = "";
			        VehicleNumber = "";
			        DriverName = "";
			        DistanceFromUser = "";

			        StatusChange?.Invoke(this, new StatusChangedEventArgs { ShowOrderStatus = false });
			        ResetMapScreen();
			        return;
		        }

		        var validation = await _orderService.ValidateOrder(orderRequest, false);

		        try
		        {
			        var orderStatus = await _orderService.CreateOrder(orderRequest);
			        // The returned status drives the screen from here on.
			        OrderStatusUpdater(orderStatus);
		        }
		        catch (ResponseStatusException wse)
		        {
			        DependencyService.Get<ILoadingPageService>().HideLoadingPage();

			        // Only these two error codes show a dialog; any other code resets the screen
			        // without a message.
			        if (wse.ResponseStatus.ErrorCode == "CreateOrder_RuleDisable")
			        {
				        await DialogService.ShowDialog(string.Format(AppResources.ServiceError_ErrorCreatingOrderMessage, _systemSettingsDataService.GetSettingValue<string>("BeltaFen.ApplicationName"), _systemSettingsDataService.GetSettingValue<string>("DefaultPhoneNumberDisplay")), AppResources.Error, AppResources.OkButtonText);
			        }

			        if (wse.ResponseStatus.ErrorCode == "Create error")
			        {
				        await DialogService.ShowDialog(string.Format(AppResources.ServiceError_ErrorCreatingOrderMessage, _systemSettingsDataService.GetSettingValue<string>("BeltaFen.ApplicationName"), _systemSettingsDataService.GetSettingValue<string>("DefaultPhoneNumberDisplay")), AppResources.Error, AppResources.OkButtonText);
			        }

			        MessagingCenter.Send(this, "RideComplete", 1);

			        _orderId = Guid.Empty;
			        DriverPhoto = null;
			        Notes = "";
			        VehicleNumber = "";
			        DriverName = "";
			        DistanceFromUser = "";

			        StatusChange?.Invoke(this, new StatusChangedEventArgs { ShowOrderStatus = false });
			        ResetMapScreen();
		        }
	        }
	        catch (ResponseStatusException)
	        {
		        // A refused payment settings or validation call resets the order and says so.
		        ResetOrderInfo();
		        // The message is filled with the application name and the display phone number
		        // from system settings.
		        await DialogService.ShowDialog(string.Format(AppResources.ServiceError_ErrorCreatingOrderMessage, _systemSettingsDataService.GetSettingValue<string>("BeltaFen.ApplicationName"), _systemSettingsDataService.GetSettingValue<string>("DefaultPhoneNumberDisplay")), AppResources.Error, AppResources.OkButtonText);
	        }
	        catch (Exception e)
	        {
		        ResetOrderInfo();
		        await DialogService.ShowDialog(string.Format(AppResources.ServiceError_ErrorCreatingOrderMessage, _systemSettingsDataService.GetSettingValue<string>("BeltaFen.ApplicationName"), _systemSettingsDataService.GetSettingValue<string>("DefaultPhoneNumberDisplay")), AppResources.Error, AppResources.OkButtonText);
		        System.Console.WriteLine(e.Message);
		        MessagingCenter.Send(this, "OrderError");
	        }
	        finally
	        {
		        // This runs on every exit, including the CVV cancel return and the
		        // validation-error return, so the busy flag and the loading page never stay on.
		        IsBusy = false;
		        DependencyService.Get<ILoadingPageService>().HideLoadingPage();
	        }
        }
        #endregion
    }
}
