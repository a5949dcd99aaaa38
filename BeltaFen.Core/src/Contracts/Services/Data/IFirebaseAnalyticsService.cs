/*
 * Declares analytics events for Maps API use, app state changes, payment calls and screen
 * navigation.
 */
namespace BeltaFen.Core.Contracts.Services.Data
{
    /// <summary>
    /// Sends are fire-and-forget.
    /// </summary>
    public interface IFirebaseAnalyticsService
    {
        void SendMapsAPIEvent(string mapsApiType, string methodCalled, string apiKey);
        void SendAppStateEvent(string state);
        void SendPaymentInfoEvent(string methodCalled);
        void sendNavigationInfoEvent(string screen);
    }
}
