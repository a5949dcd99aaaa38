/*
 * Holds the relative REST paths of the app's service with its absolute base URL, plus a separate
 * absolute base and path set for the FlightStats API. Through inheritance from CompanyConstants
 * the colour and name constants are also reachable as members of ApiConstants, and
 * CreditCardConstants derives from this class in turn. Paths without placeholders are complete as
 * written; the rest need string.Format with as many arguments as slots.
 */
using BeltaFen.Core.Constants;

namespace BeltaFen.Core.Constants
{
    /// <summary>
    /// Paths relative to BaseApiUrl. Each one repeats "/SyvoRio" literally instead of building on
    /// CompanyConstants.Company. {n} placeholders are composite-format slots filled by index.
    /// </summary>
    public class ApiConstants : CompanyConstants
    {
        /// <summary>
        /// Ends with a slash, while every path below begins with one.
        /// </summary>
        public const string BaseApiUrl = "https://api.beltafen.example/";

        public const string RegisterEndpoint = "/SyvoRio/api/account/register";
        public const string AuthenticateEndpoint = "/SyvoRio/api/auth/credentials";
        /// <summary>
        /// Points at an image under the themes folder rather than the api segment.
        /// </summary>
        public const string LogoEndpoint = "/SyvoRio/themes/beltafen/img/logo.png";

        public const string VehicleEndpoint = "/SyvoRio/api/vehicles";

        public const string UserSettingsEndPoint = "/SyvoRio/api/account";
        public const string UpdateUserSettingsEndPoint = "/SyvoRio/api/account/bookingsettings";
        public const string ReferenceSettingsEndPoint = "/SyvoRio/api/referencedata";
        public const string ServerSettingsEndPoint = "/SyvoRio/api/settings";
        public const string GetVehicleTypesEndPoint = "/SyvoRio/api/admin/vehicletypes";
        public const string SendMessageToDriverEndPoint = "/SyvoRio/api/vehicle/{0}/message";
        /// <summary>
        /// Three slots in order: string.Format(ConfirmAccountEndpoint, "a", "b", "c") gives
        /// "/SyvoRio/api/account/confirm/a/b/c", and passing only two arguments throws
        /// FormatException.
        /// </summary>
        public const string ConfirmAccountEndpoint = "/SyvoRio/api/account/confirm/{0}/{1}/{2}";
        public const string GetConfirmationCodeEndpoint = "/SyvoRio/api/account/GetConfirmationCode/{0}/{1}/{2}";
        /// <summary>
        /// GetAccountPhoneEndPoinr further down holds this same path text.
        /// </summary>
        public const string GetPhoneForAccountEndpoint = "/SyvoRio/api/account/phone/{0}";
        public const string ResetPasswordAccessEndpoint = "/SyvoRio/api/account/resetpassword/{0}";
        /// <summary>
        /// Uses the plural accounts segment with the id in the middle, like the two
        /// UpdateAccount...Address paths, unlike the account/... paths nearby.
        /// </summary>
        public const string UpdatePasswordAccessPoint = "/SyvoRio/api/accounts/{0}/updatePassword";
        public const string GetAddressesForAccountEndPoint = "/SyvoRio/api/account/addresses";
        /// <summary>
        /// Same path text as GetAddressesForAccountEndPoint; likewise the update and delete
        /// constants below share one path with a single slot.
        /// </summary>
        public const string AddAddressesForAccountEndPoint = "/SyvoRio/api/account/addresses";
        public const string UpdateAddressesForAccountEndPoint = "/SyvoRio/api/account/addresses/{0}";
        public const string DeleteAddressesForAccountEndPoint = "/SyvoRio/api/account/addresses/{0}";
        public const string UpdateAccountHomeAddressEndPoint = "/SyvoRio/api/accounts/{0}/UpdateAccountHomeAddress";
        public const string UpdateAccountWorkAddressEndPoint = "/SyvoRio/api/accounts/{0}/UpdateAccountWorkAddress";
        public const string GetPickupPointsEndPoint = "/SyvoRio/api/references/pickuppoint";
        public const string FlightScheduleRequestEndPoint = "/SyvoRio/api/flightSchedule";
        public const string GetHistoryAddressesForAccountEndPoint = "/SyvoRio/api/account/addresses/history";
        public const string GetPopularAddressesEndPoint = "/SyvoRio/api/popularaddresses";
        public const string CreateOrderEndPoint = "/SyvoRio/api/account/orders";
        public const string GetActiveOrderEndPoint = "/SyvoRio/api/account/orders/active";
        /// <summary>
        /// Order paths with {0} take one value placed after orders/, e.g. formatting
        /// CancelOrderEndPoint with 42 yields "/SyvoRio/api/account/orders/42/cancel".
        /// </summary>
        public const string CancelOrderEndPoint = "/SyvoRio/api/account/orders/{0}/cancel";
        public const string OrderStatusEndPoint = "/SyvoRio/api/account/orders/{0}/status";
        public const string GetOrdersEndPoint = "/SyvoRio/api/account/orders";
        public const string GetOrderEndPoint = "/SyvoRio/api/account/orders/{0}";
        public const string GetActiveOrdersStatusEndPoint = "/SyvoRio/api/account/orders/status/active";
        public const string ValidateOrderEndPoint = "/SyvoRio/api/account/orders/validate/{0}";
        public const string DeleteOrderEndPoint = "/SyvoRio/api/account/orders/{0}";
        public const string SendCOFConfirmation = "/SyvoRio/api/account/orders/{0}/sendcofconfirmation";
        public const string OrderPairing = "/SyvoRio/api/account/orders/{0}/pairing";

        public const string GetFareEstimateEndPoint = "/SyvoRio/api/fare";
        public const string GetTariffsEndPoint = "/SyvoRio/api/admin/tariffs";
        public const string GetIbsDistanceEndPoint = "/SyvoRio/api/ibsdistance";
        public const string GetDirectionEndPoint = "/SyvoRio/api/directions";

        public const string GetRatingTypes = "/SyvoRio/api/ratingtypes/{0}";
        public const string SaveRatings = "/SyvoRio/api/ratings";
        public const string GetTermsAndConidtionsEndPoint = "/SyvoRio/api/termsandconditions";
        /// <summary>
        /// Identical to OrderChangeTipAmountEndPoint further down.
        /// </summary>
        public const string SetOrderTipEndPoint = "/SyvoRio/api/account/orders/{0}/pairing/tip";
        public const string CallDriverEndPoint = "/SyvoRio/api/account/orders/{0}/calldriver";
        public const string PushNotificationRegistrationEndPoint = "/SyvoRio/api/account/pushnotifications/{0}";
        public const string GetUserNotificationSettingsEndPoint = "/SyvoRio/api/settings/notifications/{0}";
        public const string GetCompanyNotificationSettingsEndPoint = "/SyvoRio/api/settings/notifications";


        public const string GetAccountPhoneEndPoinr = "/SyvoRio/api/account/phone/{0}";
        public const string GetPromotions = "/SyvoRio/api/promotions";
        public const string GetPrivacyPolicyUrl = "/SyvoRio/api/privacypolicyurl";
        public const string GetMinimumRequiredAppVersion = "/SyvoRio/api/app/info";

        /// <summary>
        /// Absolute base for a separate host; the flex paths below carry no /SyvoRio prefix.
        /// </summary>
        public const string FlightStatusBaseApiUrl = "https://api.flightstats.com/";
        /// <summary>
        /// Six slots, filled by index 0 through 5 after status/; fewer than six format arguments
        /// throws FormatException.
        /// </summary>
        public const string FlightStatusApiUrl = "/flex/flightstatus/rest/v2/json/flight/status/{0}/{1}/{2}/{3}/{4}/{5}";
        /// <summary>
        /// Ends in a slash with no slots, so anything after flight/ has to be appended rather than
        /// formatted in.
        /// </summary>
        public const string FlightSchedulesApiUrl = "/flex/schedules/rest/v1/json/flight/";
        public const string AirlinesApiUrl = "/flex/airlines/rest/v1/json/active";
        public const string StatusEndPoint = "/flex/status";

        public const string ClientPaymentSettingsEndPoint = "/SyvoRio/api/settings/payments";
        public const string OrderPaymentUnpairEndPoint = "/SyvoRio/api/payments/unpair";
        public const string OrderChangeTipAmountEndPoint = "/SyvoRio/api/account/orders/{0}/pairing/tip";

        /// <summary>
        /// Three slots after accountscharge/; GetChargeAccountEndPoint below takes one.
        /// </summary>
        public const string GetChargeAccountAndCustomerNumberEndPoint = "/SyvoRio/api/admin/accountscharge/{0}/{1}/{2}";
        public const string GetChargeAccountsEndPoint = "/SyvoRio/api/admin/accountscharge";
        public const string GetChargeAccountEndPoint = "/SyvoRio/api/admin/accountscharge/{0}";

        /// <summary>
        /// The card paths are in CreditCardConstants.
        /// </summary>
        public const string TokenizeCardEndPoint = "/SyvoRio/api/payments/tokenize";
    }
}
