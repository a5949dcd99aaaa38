using System;
using System.Linq;
using BeltaFen.Core.Enumerations;

namespace BeltaFen.Core.Models
{
    public class Address
    {
        public Guid Id { get; set; }

        public string FriendlyName { get; set; }

        public string FullAddress { get; set; }

        public string StreetNumber { get; set; }

        public string Street { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string ZipCode { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string PlaceId { get; set; }

        public string Icon { get; set; }

        /// <summary>
        /// "0" home, "1" work, "2" other (see AddressTypes), or the source of a search result:
        /// "popular", "here-autocomplete", "address".
        /// </summary>
        public string AddressType { get; set; }

        public AddressLocationType AddressLocationType { get; set; }

        public string LocationBasedBookingCode { get; set; }

        /// <summary>
        /// Radius in metres around a popular address inside which it is offered.
        /// </summary>
        public int Range { get; set; }

        public string BuildingName { get; set; }

        public string StreetAddress => Join(" ", StreetNumber, Street);

        public string CityState => Join(", ", City, State);

        /// <summary>
        /// StreetAddress, or FullAddress for an address without street parts (a search result).
        /// </summary>
        public string StreetLine => string.IsNullOrWhiteSpace(StreetAddress) ? FullAddress : StreetAddress;

        /// <summary>
        /// FullAddress when set, otherwise the address built from its parts.
        /// </summary>
        public string AddressLine => string.IsNullOrWhiteSpace(FullAddress) ? Join(", ", StreetAddress, CityState, ZipCode) : FullAddress;

        public string DisplayAddress => AddressLine;

        /// <summary>
        /// The line shown under FriendlyName in address lists.
        /// </summary>
        public string DisplayLine2 => AddressLine;

        public bool HasLatLng => Latitude != 0 && Longitude != 0;

        public Address Copy()
        {
            return (Address)MemberwiseClone();
        }

        static string Join(string separator, params string[] parts)
        {
            return string.Join(separator, parts.Where(p => !string.IsNullOrWhiteSpace(p)));
        }
    }

    public static class AddressExtensions
    {
        /// <summary>
        /// A missing address has no valid coordinate.
        /// </summary>
        public static bool HasValidCoordinate(this Address address)
        {
            return address != null && address.HasLatLng && Math.Abs(address.Latitude) <= 90 && Math.Abs(address.Longitude) <= 180;
        }
    }
}
