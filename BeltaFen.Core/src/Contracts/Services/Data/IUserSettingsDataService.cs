/*
 * Reads and updates the user's booking settings and clears a cache. It also manages push
 * notification registrations per platform and reads or updates the notification settings for an
 * account id.
 */
using System;
using System.Threading.Tasks;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IUserSettingsDataService
    {
        Task<UserSettingsResponse> GetUserSettingsAsync();
        UserSettingsResponse GetUserSettings();
        Task UpdateUserSettings(SaveBookingSettingsRequest saveBookingSettingsRequest);
        Task ClearCache();
        /// <summary>
        /// Takes both the new token and the old one it replaces, together with the push platform.
        /// </summary>
        Task ReplaceForPushNotification(string token, string oldToken, PushNotificationServicePlatform platform);
        Task RegisterForPushNotification(string token, PushNotificationServicePlatform platform);
        Task RemovePushNotification(PushNotificationRegistration pushNotificationRegistration);
        Task<NotificationSettings> GetNotificationSettings(Guid accountId);
        Task UpdateUserNotificationSettings(Guid accountId, NotificationSettings notificationSettings);
    }
}
