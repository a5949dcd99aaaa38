/*
 * Holds an account's default booking choices: contact name and phone, passengers, large bags,
 * country, and charge, account and payback details. Its nullable ids may be absent.
 */
namespace BeltaFen.Core.Models
{
    public class BookingSettings
    {
        public string Name { get; set; }

        public string Phone { get; set; }

        public int Passengers { get; set; }

        public int? ChargeTypeId { get; set; }

        public string ChargeType { get; set; }

        public int? VehicleTypeId { get; set; }

        public int LargeBags { get; set; }

        public Country Country { get; set; }

        public int? ProviderId { get; set; }

        public string AccountNumber { get; set; }

        public string CustomerNumber { get; set; }

        public string PayBack { get; set; }
    }
}
