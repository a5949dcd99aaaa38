/*
 * Wraps a list of VehicleType entries, null until set.
 */
using System.Collections.Generic;

namespace BeltaFen.Core.Models
{
    public class VehicleTypeResponse
    {
        public List<VehicleType> VehicleTypes { get; set; }
    }
}
