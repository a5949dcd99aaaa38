/*
 * Holds an account's notification preferences: the settings Id, a master Enabled switch, and one
 * flag for each email or push notification. Enabled is a plain bool, so it always has a value,
 * unlike the per-notification flags. The whole object travels inside NotificationSettingsRequest.
 */
using System;

namespace BeltaFen.Core.Models
{
    /// <summary>
    /// A null flag is one the company does not offer.
    /// </summary>
    public class NotificationSettings
    {
        public Guid Id { get; set; }

        public bool Enabled { get; set; }

        public bool? BookingConfirmationEmail { get; set; }

        public bool? ConfirmPairingPush { get; set; }

        public bool? DriverAssignedPush { get; set; }

        public bool? DriverBailedPush { get; set; }

        public bool? NearbyTaxiPush { get; set; }

        public bool? NoShowPush { get; set; }

        public bool? PaymentConfirmationPush { get; set; }

        public bool? PromotionUnlockedEmail { get; set; }

        public bool? PromotionUnlockedPush { get; set; }

        public bool? ReceiptEmail { get; set; }

        public bool? VehicleAtPickupPush { get; set; }
    }
}
