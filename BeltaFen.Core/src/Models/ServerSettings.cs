/*
 * Holds one flat set of named server settings in which every property is a string, including ones
 * named like switches (Show..., Hide..., ...Enabled), counts, rates, radii and coordinates.
 * Nothing here parses, validates or defaults them, so each unset property is null, and every
 * consumer must turn the text into a bool or number itself and decide what null or unreadable text
 * means. The class has no behaviour and no JSON attributes, so the property names themselves are
 * what any name-based mapping matches.
 */
namespace BeltaFen.Core.Models
{
    public class ServerSettings
    {
        public string AboutUsUrl { get; set; }

        public string AccountActivationDisabled { get; set; }

        /// <summary>
        /// A rate held as text with no unit stated here, so a caller parsing "5" gets 5 of whatever
        /// unit its own code assumes.
        /// </summary>
        public string AvailableVehicleRefreshRate { get; set; }

        /// <summary>
        /// Switch-like values such as this one are text too: comparing with "true" directly is
        /// case-sensitive, while bool.TryParse accepts "True" and "true" alike and yields false for
        /// null.
        /// </summary>
        public string AvailableVehiclesEnabled { get; set; }

        public string CanSkipRatingRequired { get; set; }

        public string CardIOToken { get; set; }

        public string CardOnFileSurcharge { get; set; }

        public string ChangeCreditCardMidtrip { get; set; }

        public string ChangeDropOffAddressMidTrip { get; set; }

        public string CraftyClicksApiKey { get; set; }

        public string CreditCardIsMandatory { get; set; }

        public string DebugViewEnabled { get; set; }

        public string DefaultPhoneNumber { get; set; }

        public string DefaultPhoneNumberDisplay { get; set; }

        public string DefaultPickupLocationTabWeb { get; set; }

        /// <summary>
        /// A percentage as text, unlike the int AutoTipPercentage of UpdateAutoTipRequest, so "15"
        /// must be parsed to 15 before it can be used as a number.
        /// </summary>
        public string DefaultTipPercentage { get; set; }

        public string DestinationIsRequired { get; set; }

        public string DirectionTarifMode { get; set; }

        public string DirectionDataProvider { get; set; }

        public string DisableAutomaticZoomOnLocation { get; set; }

        public string DisableChargeTypeWhenCardOnFile { get; set; }

        /// <summary>
        /// A single string; this class defines no separator between several entries.
        /// </summary>
        public string DisabledTutorialSlides { get; set; }

        public string DisableFutureBooking { get; set; }

        public string DisableImmediateBooking { get; set; }

        public string DisplayTimePickerInTwelveHourFormat { get; set; }

        public string DistanceFormat { get; set; }

        public string DriverNameDisplayOption { get; set; }

        public string EmailAgeMinimimScore { get; set; }

        public string EmailConfirmationEnabled { get; set; }

        public string EnableApplicationRating { get; set; }

        /// <summary>
        /// A fractional ratio as text: double.Parse uses the current culture by default, so under a
        /// culture with comma decimals "1.5" can read as 15, while parsing with
        /// CultureInfo.InvariantCulture gives 1.5.
        /// </summary>
        public string EtaPaddingRatio { get; set; }

        public string ExternalAvailableVehiclesMode { get; set; }

        public string FacebookAppId { get; set; }

        public string FacebookEnabled { get; set; }

        public string FacebookPublishEnabled { get; set; }

        public string FlightStatsUseAirportDetails { get; set; }

        public string FoursquareClientId { get; set; }

        public string FoursquareClientSecret { get; set; }

        /// <summary>
        /// Place types arrive as one string, both here and in GeoLocPlacesTypes, and splitting them
        /// is left to the consumer.
        /// </summary>
        public string FoursquarePlacesTypes { get; set; }

        public string GCMSenderId { get; set; }

        /// <summary>
        /// Default coordinates held as text carry the same culture concern as EtaPaddingRatio when
        /// they are parsed to double.
        /// </summary>
        public string GeoLocDefaultLatitude { get; set; }

        public string GeoLocDefaultLongitude { get; set; }

        public string GeoLocPlacesTypes { get; set; }

        public string GeoLocSearchFilter { get; set; }

        public string GeoLocSearchRadius { get; set; }

        public string GoogleAdWordsConversionId { get; set; }

        public string GoogleAdWordsConversionLabel { get; set; }

        public string GoogleAnalyticsTrackingId { get; set; }

        public string HideCallDispatchButton { get; set; }

        public string HideDestination { get; set; }

        public string HideMkTelrilioLogos { get; set; }

        public string HidePayNowButtonDuringRide { get; set; }

        public string HideRebookOrder { get; set; }

        public string HideReportProblem { get; set; }

        public string HideTHNetworkAppMenu { get; set; }

        public string IBSRestApiIsXWeb { get; set; }

        public string InitialZoomLevel { get; set; }

        public string IsAirportButtonEnabled { get; set; }

        public string IsDriverBonusEnabled { get; set; }

        public string IsPayBackRegistrationFieldRequired { get; set; }

        public string IsTrainStationButtonEnabled { get; set; }

        public string LocalAvailableVehiclesMode { get; set; }

        /// <summary>
        /// This lower-left pair and the upper-right pair are four separate strings, and nothing
        /// here checks that the lower corner really lies below and to the left of the upper one.
        /// </summary>
        public string LowerLeftLatitude { get; set; }

        public string LowerLeftLongitude { get; set; }

        public string MapPlacesApiKey { get; set; }

        public string MapBoxKey { get; set; }

        public string MaxFareEstimate { get; set; }

        /// <summary>
        /// A maximum held as text that nothing here enforces; parsing "3" yields 3 for the consumer
        /// to compare against.
        /// </summary>
        public string MaxNumberOfCardsOnFile { get; set; }

        public string MinimumRideRatingScoreForAppRating { get; set; }

        public string MinimumTripsForAppRating { get; set; }

        public string NearbyPlacesServiceDefaultRadius { get; set; }

        public string NearbyPlacesServicePlacesDataProvider { get; set; }

        public string NearbyPlacesServiceUseReverseGeocodingInsteadOfPlacesDetail { get; set; }

        public string NetworkAutoConfirmFleetChange { get; set; }

        public string NetworkEnabled { get; set; }

        public string NetworkHideMarketChangeWarning { get; set; }

        public string NumberOfPreferredPlacesToShow { get; set; }

        /// <summary>
        /// An interval as text with no unit given here: null makes int.Parse throw
        /// ArgumentNullException and text such as "abc" throws FormatException, while int.TryParse
        /// returns false for both.
        /// </summary>
        public string OrderStatusClientPollingInterval { get; set; }

        public string PriceFormat { get; set; }

        public string PromotionEnabled { get; set; }

        public string RatingEnabled { get; set; }

        public string RatingRequired { get; set; }

        public string SendReceiptAvailable { get; set; }

        public string SendZipCodeWhenTokenizingCard { get; set; }

        public string ShowAddressSubLocality { get; set; }

        public string ShowAssignedVehicleNumberOnPin { get; set; }

        public string ShowCallDriver { get; set; }

        public string ShowEstimate { get; set; }

        public string ShowEstimateWarning { get; set; }

        public string ShowEta { get; set; }

        public string ShowFareEstimateInBookingConfirmation { get; set; }

        public string ShowIndividualTaxiMarkerOnly { get; set; }

        public string ShowMessageDriver { get; set; }

        public string ShowMessageDriverPrefixText { get; set; }

        public string ShowObfuscatedOrderId { get; set; }

        public string ShowOrderNumber { get; set; }

        public string ShowOrientedPins { get; set; }

        public string ShowPassengerApartment { get; set; }

        public string ShowPassengerName { get; set; }

        public string ShowPassengerNumber { get; set; }

        public string ShowPassengerPhone { get; set; }

        public string ShowRingCodeField { get; set; }

        public string ShowTermsAndConditions { get; set; }

        public string ShowUserLocationOnMapBlueDot { get; set; }

        public string ShowVehicleInformation { get; set; }

        public string SMSConfirmationEnabled { get; set; }

        public string SMSConfirmationForced { get; set; }

        public string StoreAppleLink { get; set; }

        public string StorePlayLink { get; set; }

        public string SupportEmail { get; set; }

        public string TaxiHailApplicationKey { get; set; }

        public string TaxiHailApplicationName { get; set; }

        public string TaxiHailEnforceFutureBookingDelay { get; set; }

        /// <summary>
        /// The future booking delay, start and end values are text with no unit or format defined
        /// here, so comparing them requires parsing first.
        /// </summary>
        public string TaxiHailFutureBookingDelay { get; set; }

        public string TaxiHailFutureBookingEnd { get; set; }

        public string TaxiHailFutureBookingStart { get; set; }

        public string TaxiHailHideRegistrationButton { get; set; }

        public string TaxiHailOneTouchCreateKiosk { get; set; }

        public string TeleSignMinimimScore { get; set; }

        public string TomTomMapToolkitKey { get; set; }

        public string TutorialEnabled { get; set; }

        public string TwitterAccessTokenUrl { get; set; }

        public string TwitterAuthorizeUrl { get; set; }

        public string TwitterCallback { get; set; }

        public string TwitterConsumerKey { get; set; }

        public string TwitterConsumerSecret { get; set; }

        public string TwitterEnabled { get; set; }

        public string TwitterRequestTokenUrl { get; set; }

        public string UpperRightLatitude { get; set; }

        public string UpperRightLongitude { get; set; }

        public string UseSingleButtonForNowAndLaterBooking { get; set; }

        public string UseThemeColorForMapIcons { get; set; }

        public string VehicleTypeSelectionEnabled { get; set; }

        public string WarnForFeesOnCancel { get; set; }

        public string ZoomOnNearbyVehicles { get; set; }

        /// <summary>
        /// The count and the radius for the zoom switch are separate strings, so an enabled switch
        /// with a missing count leaves the consumer to choose a fallback.
        /// </summary>
        public string ZoomOnNearbyVehiclesCount { get; set; }

        public string ZoomOnNearbyVehiclesRadius { get; set; }
    }
}
