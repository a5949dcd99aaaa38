/*
 * Holds a flight's terminal as text.
 */
namespace BeltaFen.Core.Models.FlightStats
{
    public class FlightInformation
    {
        public string Terminal { get; set; }
    }
}
