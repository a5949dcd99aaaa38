/*
 * Selects miles or kilometres as the unit for a geocode distance calculation.
 */
namespace BeltaFen.Core.Views
{
    public enum GeoCodeCalcMeasurement
    {
        Miles,
        Kilometers
    }
}
