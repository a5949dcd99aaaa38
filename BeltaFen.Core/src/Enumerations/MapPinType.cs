/*
 * Classifies map pins as vehicle, pickup, destination, popular or other.
 */
namespace BeltaFen.Core.Enumerations
{
    public enum MapPinType
    {
        Vehicle,
        Pickup,
        Destination,
        Other,
        Popular
    }
}
