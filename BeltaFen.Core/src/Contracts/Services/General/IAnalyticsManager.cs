/*
 * Declares an analytics tracker for screens, events and exceptions, with enums that name the
 * screens and events that can be tracked.
 */
using System;

namespace BeltaFen.Core.Contracts.Services.General
{
    public interface IAnalyticsManager
    {
        /// <summary>
        /// Returns an IAnalyticsManager, so a call chain can continue from initialisation.
        /// </summary>
        IAnalyticsManager InitWithId(string analyticsId, string appName,string version);
        void AddTracker(string analyticsId);
        void TrackScreen(ScreenName screen);
        /// <summary>
        /// This string overload can track screens that ScreenName does not list.
        /// </summary>
        void TrackScreen(string screen);
        void TrackEvent(EventName eventName);
        void TrackException(string className, string methodName, Exception e, bool isFatal = false);
        bool Initialized { get; set; }
    }
    public enum ScreenName
    {
        Login,
        HomeScreen,
        Settings,
        PaymentSettings,
        Addresses,
        Tutorial,
        Promos,
        ReportProblem
    }

    public enum EventName
    {
        AppStart,
        SearchPickup,
        SearchDropoff,
        UsePromo,
        CreateOrder,
        SkipDropoff,
        ChangeLocation,
    }
}
