/*
 * Fetches server-side configuration and returns each item from the cache when it is present. The
 * items are the privacy policy URL, reference data, notification settings and a key/value settings
 * map. Each has its own cache key and lifetime. The minimum app version is always fetched fresh.
 * GetSettingValueAsync and GetSettingValue both read the settings map through
 * GetServerSettingsAsync and convert one entry to the requested type. They fall back to the type's
 * default when the map, the key or the conversion is missing or fails.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Akavache;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
    public class SystemSettingsDataService : BaseService, ISystemSettingsDataService
    {
        private readonly ISettingsService _settingsService;
        private readonly IGenericRepository _genericRepository;

        public SystemSettingsDataService(
            IGenericRepository genericRepository,
            ISettingsService settingsService, IBlobCache cache = null) : base(cache)
        {
            _settingsService = settingsService;
            _genericRepository = genericRepository;
        }

        public async Task<PrivacyPolicyUrl> GetPrivacyPolicyUrl()
        {
            // A cached URL object is returned without a request. A miss fetches it and caches it
            // for five minutes.
            var policyUrl = await GetFromCache<PrivacyPolicyUrl>("PrivacyPolicyUrl");
            if (policyUrl != null)
                return policyUrl;

            var outcallUrl = new UriBuilder(ApiConstants.BaseApiUrl)
            {
                Path = $"/SyvoRio/api/privacypolicyurl"
            };

            var result = await _genericRepository.GetAsync<PrivacyPolicyUrl>(
                outcallUrl.ToString(), _settingsService.SessionIdSetting);

            // Cache the response for 5 minutes
            Cache.InsertObject("PrivacyPolicyUrl", result, DateTimeOffset.Now.AddMinutes(5));

            return result;
        }

        public async Task<ReferenceSettingsDataResponse> GetReferenceSettingsAsync()
        {
            var cachedServerSettings = await GetFromCache<ReferenceSettingsDataResponse>("ReferenceSettings");
            if (cachedServerSettings != null)
                return cachedServerSettings;

            var outcallUrl = new UriBuilder(ApiConstants.BaseApiUrl)
            {
                Path = $"/SyvoRio/api/referencedata"
            };

            var result = await _genericRepository.GetAsync<ReferenceSettingsDataResponse>(
                outcallUrl.ToString(), _settingsService.SessionIdSetting);

            // Cache the response for 5 minutes
            Cache.InsertObject("ReferenceSettings", result, DateTimeOffset.Now.AddMinutes(5));

            return result;
        }

        public async Task<NotificationSettings> GetNotificationSettings()
        {
            // The read key here and the write key below must stay identical, or the cache will
            // never hit.
            var cachedCompanyNotificationSettings = await GetFromCache<NotificationSettings>("CompanyNotifcationSettings");
            if (cachedCompanyNotificationSettings != null)
                return cachedCompanyNotificationSettings;

            var outcallUrl = new UriBuilder(ApiConstants.BaseApiUrl)
            {
                Path = $"/SyvoRio/api/settings/notifications"
            };

            var result = await _genericRepository.GetAsync<NotificationSettings>(
                outcallUrl.ToString(), _settingsService.SessionIdSetting);

            // Cache the response for 60 seconds
            Cache.InsertObject("CompanyNotifcationSettings", result, DateTimeOffset.Now.AddSeconds(60));

            return result;
        }

        public async Task<Dictionary<string, string>> GetServerSettingsAsync()
        {
            // The try covers the cache read, the request and the cache insert. Any exception
            // prints its message to the console and yields null, which callers treat the same as
            // an absent map.
            try
            {
                var cachedServerSettings = await GetFromCache<Dictionary<string, string>>("ServerSettings");
                if (cachedServerSettings != null)
                    return cachedServerSettings;

                var outcallUrl = new UriBuilder(ApiConstants.BaseApiUrl)
                {
                    Path = $"/SyvoRio/api/settings"
                };

                var result = await _genericRepository.GetAsync<Dictionary<string, string>>(
                    outcallUrl.ToString(), _settingsService.SessionIdSetting);

                // Cache the response for 5 minutes
                Cache.InsertObject("ServerSettings", result, DateTimeOffset.Now.AddMinutes(5));

                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Example: asking for bool on "ShowTermsAndConditions" with value "True" converts through
        /// Convert.ChangeType to true. A missing key, a null map or an unparseable value gives
        /// false.
        /// </summary>
        public async Task<T> GetSettingValueAsync<T>(string setting)
        {
            var settings = await GetServerSettingsAsync();

            if (settings == null || !settings.ContainsKey(setting))
                return default;

            try
            {
                // Enum.IsDefined with a string is case-sensitive, so only an exact member name
                // reaches Enum.Parse. A differently cased name falls to Convert.ChangeType, which
                // throws for an enum type, so the result is default.
                if (typeof(T).IsEnum && Enum.IsDefined(typeof(T), settings[setting]))
                {
                    return (T)Enum.Parse(typeof(T), settings[setting], true);
                }
                else
                {
                    // Handles non-enum targets such as int, double or bool. Any conversion failure
                    // is caught below.
                    return (T)Convert.ChangeType(settings[setting], typeof(T));
                }
            }
            catch
            {
                return default;
            }
        }

        public T GetSettingValue<T>(string setting)
        {
            // Runs the async lookup on the thread pool and blocks the caller until it finishes.
            // The conversion rules are the same as in GetSettingValueAsync.
            var settings = Task.Run(() => GetServerSettingsAsync()).Result;

            if (settings == null || !settings.ContainsKey(setting))
                return default;

            try
            {
                if (typeof(T).IsEnum && Enum.IsDefined(typeof(T), settings[setting]))
                {
                    return (T)Enum.Parse(typeof(T), settings[setting], true);
                }
                else
                {
                    return (T)Convert.ChangeType(settings[setting], typeof(T));
                }
            }
            catch
            {
                return default(T);
            }
        }

        public async Task<AccountMinimumAppVersion> GetMinimumAppVersion()
        {
            var outcallUrl = new UriBuilder(ApiConstants.BaseApiUrl)
            {
                Path = $"/SyvoRio/api/app/info"
            };

            // Not cached. A null response is replaced with a new default AccountMinimumAppVersion,
            // so callers always receive an object.
            var versionInfo = (await _genericRepository.GetAsync<AccountMinimumAppVersion>(
               outcallUrl.ToString(), _settingsService.SessionIdSetting)) ?? new AccountMinimumAppVersion();
            return versionInfo;
        }
    }
}
