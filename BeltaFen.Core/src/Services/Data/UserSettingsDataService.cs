/*
 * Wraps the account settings endpoints under the base API URL: notification settings, booking
 * settings and push registration. Reads check the blob cache through GetFromCache first and store
 * fetched results with an expiry. Writes invalidate the matching cache key before sending, so the
 * next read goes to the server. Every request passes the session id from ISettingsService. The
 * push methods also record the current device token in settings under "PushDeviceToken".
 */
using System;
using System.Threading.Tasks;
using Akavache;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.Models;


namespace BeltaFen.Core.Services.Data
{
    public class UserSettingsDataService : BaseService, IUserSettingsDataService
    {
        private const string BaseUrl = ApiConstants.BaseApiUrl;

        private readonly ISettingsService _settingsService;
        private readonly IGenericRepository _genericRepository;

        public UserSettingsDataService(IGenericRepository genericRepository, ISettingsService settingsService, IBlobCache cache = null) : base(
            cache)
        {
            _settingsService = settingsService;
            _genericRepository = genericRepository;
        }

        
        
        public async Task ClearCache()
        {
            // Clears both the typed entry and the raw key for "UserSettings". The notification
            // settings cached under "UserNotifcationSettings" are left untouched.
            this.Cache.InvalidateObject<UserSettingsResponse>("UserSettings");
            Cache.Invalidate("UserSettings");
        }

        public async Task<NotificationSettings> GetNotificationSettings(Guid accountId)
        {
            // Try cached
            var result = await GetFromCache<NotificationSettings>("UserNotifcationSettings");
            if (result != null)
                return result;

            var urlBuilder = new UriBuilder(BaseUrl)
            {
                Path = $"/SyvoRio/api/settings/notifications/{accountId}"
            };

            // The first request, with the account id in the path, returns the user's settings. The
            // second, without it, returns the system-wide settings. The two requests are awaited
            // one after the other.
            var userSettings = await _genericRepository.GetAsync<NotificationSettings>(urlBuilder.ToString(), _settingsService.SessionIdSetting);

            urlBuilder = new UriBuilder(BaseUrl)
            {
                Path = $"/SyvoRio/api/settings/notifications"
            };

            // Worked example of the merge. If the system ReceiptEmail is true and the user's is
            // false, the result is false. If the user's is null, the result is the system's true.
            // If the system's is null and the user's is false, the result is null, because the
            // user's value is used only when both are set. Enabled is true only when both Enabled
            // values are true, and Id always comes from the user's settings.
            var systemSettings = await _genericRepository.GetAsync<NotificationSettings>(urlBuilder.ToString(), _settingsService.SessionIdSetting);

            // Use the user's value where both are set, otherwise the system value
            var settings = new NotificationSettings
            {
                Id = userSettings.Id,
                Enabled = systemSettings.Enabled && userSettings.Enabled,
                BookingConfirmationEmail = systemSettings.BookingConfirmationEmail.HasValue && userSettings.BookingConfirmationEmail.HasValue ? userSettings.BookingConfirmationEmail : systemSettings.BookingConfirmationEmail,
                ConfirmPairingPush = systemSettings.ConfirmPairingPush.HasValue && userSettings.ConfirmPairingPush.HasValue ? userSettings.ConfirmPairingPush : systemSettings.ConfirmPairingPush,
                DriverAssignedPush = systemSettings.DriverAssignedPush.HasValue && userSettings.DriverAssignedPush.HasValue ? userSettings.DriverAssignedPush : systemSettings.DriverAssignedPush,
                DriverBailedPush = systemSettings.DriverBailedPush.HasValue && userSettings.DriverBailedPush.HasValue ? userSettings.DriverBailedPush : systemSettings.DriverBailedPush,
                NearbyTaxiPush = systemSettings.NearbyTaxiPush.HasValue && userSettings.NearbyTaxiPush.HasValue ? userSettings.NearbyTaxiPush : systemSettings.NearbyTaxiPush,
                PaymentConfirmationPush = systemSettings.PaymentConfirmationPush.HasValue && userSettings.PaymentConfirmationPush.HasValue ? userSettings.PaymentConfirmationPush : systemSettings.PaymentConfirmationPush,
                ReceiptEmail = systemSettings.ReceiptEmail.HasValue && userSettings.ReceiptEmail.HasValue ? userSettings.ReceiptEmail : systemSettings.ReceiptEmail,
                PromotionUnlockedEmail = systemSettings.PromotionUnlockedEmail.HasValue && userSettings.PromotionUnlockedEmail.HasValue ? userSettings.PromotionUnlockedEmail : systemSettings.PromotionUnlockedEmail,
                PromotionUnlockedPush = systemSettings.PromotionUnlockedPush.HasValue && userSettings.PromotionUnlockedPush.HasValue ? userSettings.PromotionUnlockedPush : systemSettings.PromotionUnlockedPush,
                VehicleAtPickupPush = systemSettings.VehicleAtPickupPush.HasValue && userSettings.VehicleAtPickupPush.HasValue ? userSettings.VehicleAtPickupPush : systemSettings.VehicleAtPickupPush,
                NoShowPush = systemSettings.NoShowPush.HasValue && userSettings.NoShowPush.HasValue ? userSettings.NoShowPush : systemSettings.NoShowPush
            };

            // The merged result is cached for 60 seconds. Within that window, repeated calls
            // return it without any network request.
            Cache.InsertObject<NotificationSettings>("UserNotifcationSettings", settings, DateTimeOffset.Now.AddSeconds(60));


            return settings;

        }

        public async Task UpdateUserNotificationSettings(Guid accountId, NotificationSettings notificationSettings)
        {
            // The cache is cleared before the POST, so it stays cleared even if the request
            // throws.
            Cache.Invalidate("UserNotifcationSettings");

            var options = new NotificationSettingsRequest
            {
                AccountId = accountId,
                NotificationSettings = notificationSettings
            };

            var urlBuilder = new UriBuilder(BaseUrl)
            {
                Path = $"/SyvoRio/api/settings/notifications/{accountId}"
            };

            // The string response from the server is not used.
            await _genericRepository.PostAsync<NotificationSettingsRequest, string>(urlBuilder.ToString(), options, _settingsService.SessionIdSetting);
        }

        /// <summary>
        /// Synchronous wrapper that blocks the caller until GetUserSettingsAsync completes. Running
        /// the method on the thread pool means its continuations do not need the blocked calling
        /// thread. This method returns null whenever the async version does.
        /// </summary>
        public UserSettingsResponse GetUserSettings()
        {
            var taskResult = Task.Run(GetUserSettingsAsync);
            taskResult.Wait();
            return taskResult.Result;
        }

        /// <summary>
        /// Returns the current user settings
        /// </summary>
        public async Task<UserSettingsResponse> GetUserSettingsAsync()
        {
            // Any exception, from the cache read, the request or the insert, yields null instead
            // of propagating. Callers must therefore treat null as "settings unavailable".
            try
            {
                // Try cached
                var result = await GetFromCache<UserSettingsResponse>("UserSettings");
                if (result != null)
                    return result;

                var urlBuilder = new UriBuilder(BaseUrl)
                {
                    Path = "/SyvoRio/api/account"
                };

                var userSettings = await _genericRepository.GetAsync<UserSettingsResponse>(urlBuilder.ToString(), _settingsService.SessionIdSetting);

                // Account settings are cached for five minutes, compared with 60 seconds for
                // notification settings.
                Cache.InsertObject("UserSettings", userSettings, DateTimeOffset.Now.AddMinutes(5));

                return userSettings;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task UpdateUserSettings(SaveBookingSettingsRequest saveBookingSettingsRequest)
        {
            // Invalidating first means the next GetUserSettingsAsync call refetches from the
            // server, whether or not the PUT succeeds.
            Cache.Invalidate("UserSettings");

            var urlBuilder = new UriBuilder(BaseUrl)
            {
                Path = "/SyvoRio/api/account/bookingsettings"
            };

            await _genericRepository.PutAsync<SaveBookingSettingsRequest, string>(urlBuilder.ToString(), saveBookingSettingsRequest, _settingsService.SessionIdSetting);
        }

        public async Task RegisterForPushNotification(string token, PushNotificationServicePlatform platform)
        {
            var pushRegistration = new PushNotificationRegistration
            {
                Platform = platform
            };

            // The token is escaped so characters such as '/' or ':' stay inside one path segment.
            // For example, "ab/c" becomes "ab%2Fc".
            var urlBuilder = new UriBuilder(BaseUrl)
            {
                Path = $"/SyvoRio/api/account/pushnotifications/{Uri.EscapeDataString(token)}"
            };

            await _genericRepository.PostAsync<PushNotificationRegistration, string>(urlBuilder.ToString(), pushRegistration, _settingsService.SessionIdSetting);

            // The token is stored only after the POST completes. If the POST throws, the stored
            // token keeps its previous value.
            _settingsService.AddItem("PushDeviceToken", token);
        }

        public async Task ReplaceForPushNotification(string token, string oldToken, PushNotificationServicePlatform platform)
        {
            // Uses the same endpoint as RegisterForPushNotification: the new token goes in the
            // path and the old one in the request body.
            var pushRegistration = new PushNotificationRegistration
            {
                OldDeviceToken = oldToken,
                Platform = platform
            };

            var urlBuilder = new UriBuilder(BaseUrl)
            {
                Path = $"/SyvoRio/api/account/pushnotifications/{Uri.EscapeDataString(token)}"
            };

            await _genericRepository.PostAsync<PushNotificationRegistration, string>(urlBuilder.ToString(), pushRegistration, _settingsService.SessionIdSetting);

            _settingsService.AddItem("PushDeviceToken", token);
        }

        public async Task RemovePushNotification(PushNotificationRegistration pushNotificationRegistration)
        {
            // The token to remove comes from the registration object and is escaped the same way
            // as in registration.
            var urlBuilder = new UriBuilder(BaseUrl)
            {
                Path = $"/SyvoRio/api/account/pushnotifications/{Uri.EscapeDataString(pushNotificationRegistration.DeviceToken)}"
            };

            await _genericRepository.DeleteAsync(urlBuilder.ToString(), _settingsService.SessionIdSetting);

            // The stored token is cleared only after the DELETE completes.
            _settingsService.AddItem("PushDeviceToken", null);
        }
    }
}
