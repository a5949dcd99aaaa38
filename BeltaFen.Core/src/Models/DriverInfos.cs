/*
 * Holds a driver's name and photo URL, and the vehicle's make, model, colour and registration.
 */
namespace BeltaFen.Core.Models
{
    public class DriverInfos
    {
        public string FullName { get; set; }

        public string VehicleMake { get; set; }

        public string VehicleModel { get; set; }

        public string VehicleColor { get; set; }

        public string VehicleRegistration { get; set; }

        public string DriverPhotoUrl { get; set; }
    }
}
