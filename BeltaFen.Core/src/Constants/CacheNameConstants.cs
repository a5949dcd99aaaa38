/*
 * String names for cached data, each equal to its constant's name except Tariff; every value
 * differs from the others.
 */
namespace BeltaFen.Core.Constants
{
    public class CacheNameConstants
    {
        public const string UserSettings = "UserSettings";
        /// <summary>
        /// Both notification values keep the Notifcation spelling, so the text must be matched as
        /// written, not as correctly spelled.
        /// </summary>
        public const string UserNotifcationSettings = "UserNotifcationSettings";
        public const string CompanyNotifcationSettings = "CompanyNotifcationSettings";
        public const string ReferenceSettings = "ReferenceSettings";
        public const string ServerSettings = "ServerSettings";
        public const string ClientPaymentSettings = "ClientPaymentSettings";
        public const string FavoriteAddresses = "FavoriteAddresses";
        public const string HistoryAddresses = "HistoryAddresses";
        public const string PopularAddresses = "PopularAddresses";
        public const string PickupPoints = "PickupPoints";
        public const string VehicleTypes = "VehicleTypes";
        public const string OrderHistory = "OrderHistory";
        public const string Promotions = "Promotions";
        public const string PrivacyPolicyUrl = "PrivacyPolicyUrl";
        /// <summary>
        /// Singular constant, plural value: the stored text is "Tariffs".
        /// </summary>
        public const string Tariff = "Tariffs";
        public const string RatingTypes = "RatingTypes";
        public const string Airlines = "Airlines";
        /// <summary>
        /// ChargeAccounts and ChargeAccount are distinct strings, so they name separate entries.
        /// </summary>
        public const string ChargeAccounts = "ChargeAccounts";
        public const string ChargeAccount = "ChargeAccount";
        public const string Services = "Services";
    }
}
