/*
 * Place fills itself from a parsed place-details JObject by chained indexing into result.name and
 * result.geometry.location.lat and lng, so a missing result, geometry or location object throws;
 * Raw keeps the full JSON text.
 */
using Newtonsoft.Json.Linq;

namespace BeltaFen.Core.Models.Google
{
    public class Place
    {
        public string Name { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Raw { get; set; }

        public Place(JObject jsonObject)
        {
            Name = (string)jsonObject["result"]["name"];
            Latitude = (double)jsonObject["result"]["geometry"]["location"]["lat"];
            Longitude = (double)jsonObject["result"]["geometry"]["location"]["lng"];
            Raw = jsonObject.ToString();
        }
    }
}
