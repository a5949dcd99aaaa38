/*
 * Provides server settings: reference settings, the raw key/value dictionary, and typed lookups of
 * one setting by name with T chosen by the caller. It also provides notification settings, the
 * privacy policy URL and the minimum app version.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface ISystemSettingsDataService
    {
        Task<ReferenceSettingsDataResponse> GetReferenceSettingsAsync();
        Task<Dictionary<string, string>> GetServerSettingsAsync();
        Task<T> GetSettingValueAsync<T>(string setting);
        T GetSettingValue<T>(string setting);
        Task<NotificationSettings> GetNotificationSettings();
        Task<PrivacyPolicyUrl> GetPrivacyPolicyUrl();
        Task<AccountMinimumAppVersion> GetMinimumAppVersion();
    }
}
