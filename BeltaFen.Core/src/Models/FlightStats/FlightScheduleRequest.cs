using System;

namespace BeltaFen.Core.Models.FlightStats
{
    public class FlightScheduleRequest
    {
        public string AirportId { get; set; }

        public string CarrierCode { get; set; }

        public string FlightNumber { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// True when the rider is picked up at the airport (an arriving flight).
        /// </summary>
        public bool IsPickup { get; set; }
    }
}
