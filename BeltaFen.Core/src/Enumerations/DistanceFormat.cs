/*
 * Selects kilometres or miles as the distance unit.
 */
namespace BeltaFen.Core.Enumerations
{
    public enum DistanceFormat
    {
        Km,
        Mile,
    }
}
