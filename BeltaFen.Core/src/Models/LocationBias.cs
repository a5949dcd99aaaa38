namespace BeltaFen.Core.Models
{
    /// <summary>
    /// Point and radius (metres) place searches favour.
    /// </summary>
    public class LocationBias
    {
        public LocationBias(double latitude, double longitude, int radius)
        {
            Latitude = latitude;
            Longitude = longitude;
            Radius = radius;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public int Radius { get; }
    }
}
