/*
 * Groups addresses as favourites, places or history entries.
 */
namespace BeltaFen.Core.Enumerations
{
    public enum AddressType
    {
        Favorites,
        Places,
        History
    }
}
