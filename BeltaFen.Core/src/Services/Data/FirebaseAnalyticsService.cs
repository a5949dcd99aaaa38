/*
 * Builds string-to-string parameter dictionaries for analytics events and passes them to an
 * IEventTracker. The tracker is fetched from DependencyService at each send and stored in the one
 * mutable field. The send methods are async void, so callers cannot await them or observe their
 * exceptions. The maps and payment events also report user settings, the session id, the app
 * version, the platform and the static App.inBackground flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using BeltaFen.Core.Contracts.Services.Data;
using Xamarin.Essentials;
using System;
using BeltaFen.Core.Contracts.Services.General;

namespace BeltaFen.Core.Services.Data
{
    public class FirebaseAnalyticsService : IFirebaseAnalyticsService
    {
        private readonly ISystemSettingsDataService _systemSettingsDataService;
        private readonly ISettingsService _settingsService;
        private readonly IUserSettingsDataService _userSettingsDataService;
        private IEventTracker _eventTracker;

        public FirebaseAnalyticsService(ISystemSettingsDataService systemSettingsDataService, ISettingsService settingsService, IUserSettingsDataService userSettingsDataService)
        {
            _systemSettingsDataService = systemSettingsDataService;
            _settingsService = settingsService;
            _userSettingsDataService = userSettingsDataService;
        }

        /// <summary>
        /// Coordinates come from the last cached location, not a fresh fix, and are written in the
        /// current culture's number format. They stay empty when no location is known.
        /// </summary>
        public async void SendMapsAPIEvent(string mapsApiType, string methodCalled, string apiKey)
        {
            var userSettings = await _userSettingsDataService.GetUserSettingsAsync();

            var currentPosition = await GetLastKnowCoordinates();

            string currentUserCoordinates = "";

            if (currentPosition != null)
            {
                currentUserCoordinates = currentPosition.Latitude.ToString() + "," + currentPosition.Longitude.ToString();
            }

            // Any platform other than iOS is reported as Android.
            string platform = Device.RuntimePlatform == "iOS" ? "iOS" : "Android";
            string state = App.inBackground ? "Background" : "Foreground";

            // AccountId is null when no user settings exist, because of the null-conditional read.
            var parameters = new Dictionary<string, string>
            {
                {"Company", "SyvoRio"},
                {"Version", AppInfo.VersionString},
                {"Platform", platform },
                { "API", mapsApiType},
                { "Maps_API_Key", apiKey},
                {"Method_Call", methodCalled},
                {"Current_User_Coordinates", currentUserCoordinates },
                {"DateTime", DateTime.Now.ToString()},
                { "AccountId", userSettings?.Id.ToString() },
                { "SessionId", _settingsService?.SessionIdSetting },
                { "App_State", state}
            };

            _eventTracker = DependencyService.Get<IEventTracker>();
            _eventTracker.SendEvent("Maps_API", parameters);
        }

        /// <summary>
        /// Only the state string is sent as a parameter.
        /// </summary>
        public async void SendAppStateEvent(string state)
        {
            var userSettings = await _userSettingsDataService.GetUserSettingsAsync();

            var parameters = new Dictionary<string, string>
            {
                {"AppState", state }
            };

            _eventTracker = DependencyService.Get<IEventTracker>();
            _eventTracker.SendEvent("AppStateChanged", parameters);
        }

        /// <summary>
        /// Sent under the same Maps_API event name as the maps event. User settings are read here
        /// without a null check, so they must exist for the event to be sent.
        /// </summary>
        public async void SendPaymentInfoEvent(string methodCalled)
        {
            var userSettings = await _userSettingsDataService.GetUserSettingsAsync();

            string platform = Device.RuntimePlatform == "iOS" ? "iOS" : "Android";
            string state = App.inBackground ? "Background" : "Foreground";

            var parameters = new Dictionary<string, string>
            {
                {"Company", "SyvoRio"},
                {"Version", AppInfo.VersionString},
                {"Platform", platform },
                { "Method_Call", methodCalled},
                {"DateTime", DateTime.Now.ToString()},
                { "AccountId", userSettings.Id.ToString() },
                { "SessionId", _settingsService.SessionIdSetting },
                { "App_State", state}
            };

            _eventTracker = DependencyService.Get<IEventTracker>();
            _eventTracker.SendEvent("Maps_API", parameters);
        }

        /// <summary>
        /// Contains no await, so it runs synchronously even though it is declared async.
        /// </summary>
        public async void sendNavigationInfoEvent(string screen)
        {
            var parameters = new Dictionary<string, string>
            {
                {"Screen", screen }
            };

            _eventTracker = DependencyService.Get<IEventTracker>();
            _eventTracker.SendEvent("Change_Navigation_Screen", parameters);
        }
        /// <summary>
        /// Returns the platform's cached location, or null when none is available.
        /// </summary>
        public async Task<Location> GetLastKnowCoordinates()
        {
            return await Geolocation.GetLastKnownLocationAsync();
        }

    }
}
