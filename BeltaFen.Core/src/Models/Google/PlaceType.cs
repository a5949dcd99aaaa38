/*
 * Lists Google place categories, from All to establishments, regions and cities.
 */
namespace BeltaFen.Core.Models.Google
{
    public enum PlaceType
    {
        All,
        Geocode,
        Address,
        Establishment,
        Regions,
        Cities
    }
}
