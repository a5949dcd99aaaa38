/*
 * Holds an account's settings: contact details, creation and last confirmation dates, default tip
 * percent, optional home and work address ids, default card, and booking settings.
 */
using System;

namespace BeltaFen.Core.Models
{
    public class UserSettingsResponse
    {
        public Guid Id { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? LastConfirmationDate { get; set; }

        public int? DefaultTipPercent { get; set; }

        public Guid? HomeAddressId { get; set; }

        public Guid? WorkAddressId { get; set; }

        public CreditCard DefaultCreditCard { get; set; }

        public BookingSettings Settings { get; set; }
    }
}
