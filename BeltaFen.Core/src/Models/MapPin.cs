/*
 * Describes one map pin: two separate string ids, a label, address text, a pin type and a
 * position.
 */
using BeltaFen.Core.Enumerations;
using Xamarin.Forms.Maps;

namespace BeltaFen.Core.Models
{
    public class MapPin
    {
        public string Id { get; set; }

        public string MarkerId { get; set; }

        public string Label { get; set; }

        public string Address { get; set; }

        public MapPinType MapPinType { get; set; }

        public Position Position { get; set; }
    }
}
