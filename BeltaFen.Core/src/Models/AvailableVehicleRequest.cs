/*
 * Describes a search for vehicles around a point within SearchRadius. The search can be filtered
 * by fleet ids, an optional vehicle type, and driver and vehicle tags.
 */
using System.Collections.Generic;

namespace BeltaFen.Core.Models
{
    public class AvailableVehicleRequest
    {
        public List<int> FleetIds { get; set; }

        public int? VehicleTypeId { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public int SearchRadius { get; set; }

        public List<string> DriverTages { get; set; }

        public List<string> VehicleTags { get; set; }
    }
}
