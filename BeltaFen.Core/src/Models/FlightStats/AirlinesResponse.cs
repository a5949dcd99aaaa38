/*
 * Wraps a list of Airline entries.
 */
using System.Collections.Generic;

namespace BeltaFen.Core.Models.FlightStats
{
    public class AirlinesResponse
    {
        public List<Airline> Airlines { get; set; }
    }
}
