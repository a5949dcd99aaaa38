/*
 * Holds the booking defaults to save for an account. It resembles BookingSettings, but adds an
 * email, a PhoneChanged flag and DefaultTipPercent, and drops the ChargeType text and LargeBags.
 * Nullable ids may be absent.
 */
namespace BeltaFen.Core.Models
{
    public class SaveBookingSettingsRequest
    {
        public string Email { get; set; }

        public string Name { get; set; }

        public Country Country { get; set; }

        public string Phone { get; set; }

        public bool PhoneChanged { get; set; }

        public int Passengers { get; set; }

        public int? VehicleTypeId { get; set; }

        public int? ChargeTypeId { get; set; }

        public int? ProviderId { get; set; }

        public int? DefaultTipPercent { get; set; }

        public string AccountNumber { get; set; }

        public string CustomerNumber { get; set; }

        public string PayBack { get; set; }
    }
}
