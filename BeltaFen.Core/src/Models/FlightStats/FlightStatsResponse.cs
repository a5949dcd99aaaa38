/*
 * Wraps a list of flight statuses.
 */
using System.Collections.Generic;

namespace BeltaFen.Core.Models.FlightStats
{
    public class FlightStatsResponse
    {
        public List<FlightStatus> FlightStatuses { get; set; }
    }
}
