/*
 * Holds a vehicle's position as a latitude and longitude pair.
 */
namespace BeltaFen.Core.Models
{
    public class AvailableVehicle
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
