/*
 * Names the push notification platforms that a token can be registered for.
 */
namespace BeltaFen.Core.Enumerations
{
    public enum PushNotificationServicePlatform
    {
        Apple,
        Android,
        BlackBerry,
        Firebase
    }
}
