/*
 * Marks whether an address search is for a pickup, a dropoff, or a change to either.
 */
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models.Google;

namespace BeltaFen.Core.Models
{
    public enum AddressSearchType
    {
        Pickup,
        Dropoff,
        ChangePickup,
        ChangeDropoff
    }
}
