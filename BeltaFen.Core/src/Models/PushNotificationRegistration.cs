/*
 * Holds a device's push token, its previous token, and the push platform.
 */
using BeltaFen.Core.Enumerations;

namespace BeltaFen.Core.Models
{
    public class PushNotificationRegistration
    {
        public string DeviceToken { get; set; }

        public string OldDeviceToken { get; set; }

        public PushNotificationServicePlatform Platform { get; set; }
    }
}
