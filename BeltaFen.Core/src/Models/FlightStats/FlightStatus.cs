/*
 * Holds a flight's departure and arrival airport codes. AirportResources carries the departure and
 * arrival terminals.
 */
namespace BeltaFen.Core.Models.FlightStats
{
    /// <summary>
    /// Names as FlightStats writes them.
    /// </summary>
    public class FlightStatus
    {
        public string departureAirportFsCode { get; set; }

        public string arrivalAirportFsCode { get; set; }

        public AirportResources airportResources { get; set; }
    }

    public class AirportResources
    {
        public string departureTerminal { get; set; }

        public string arrivalTerminal { get; set; }
    }
}
