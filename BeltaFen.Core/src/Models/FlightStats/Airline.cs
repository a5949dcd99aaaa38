namespace BeltaFen.Core.Models.FlightStats
{
    /// <summary>
    /// Names as FlightStats writes them.
    /// </summary>
    public class Airline
    {
        public string fs { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The letter the airline is listed under.
        /// </summary>
        public string NameSort => string.IsNullOrEmpty(Name) ? "#" : Name.Substring(0, 1).ToUpperInvariant();

        public string displayname => fs;
    }
}
