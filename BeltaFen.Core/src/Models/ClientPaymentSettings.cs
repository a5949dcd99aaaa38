/*
 * Plain data types that describe how a client pays. ClientPaymentSettings groups the active
 * payment provider, feature toggles, out-of-app payment limits and an unpairing timeout, and nests
 * the Judopay-specific settings. None of these types has behavior; every value comes from whoever
 * sets the properties.
 */
using BeltaFen.Core.Enumerations;

namespace BeltaFen.Core.Models
{
    public enum PaymentMethod
    {
        None,
        Cmt,
        RideLinqCmt,
        Braintree,
        Moneris,
        Fake,
        CyberSource,
        Judopay
    }

    public enum SupportedPaymentMethod
    {
        None,
        CreditCardOnly,
        PayPalOnly,
        Multiple
    }

    /// <summary>
    /// NotSet is 0 and separate from None, so an unset value never means None.
    /// </summary>
    public enum OutOfAppPaymentDisabled
    {
        NotSet,
        None,
        AppOnly,
        All
    }

    /// <summary>
    /// NotSet is 0, the value when no pairing method is set.
    /// </summary>
    public enum RideLinqPairingMethod
    {
        NotSet,
        VehicleMedallion,
        PairingCode,
        DeviceName,
    }

    public class ClientPaymentSettings
    {
        /// <summary>
        /// Holds None, the enum's zero value, until it is assigned.
        /// </summary>
        public PaymentMethod PaymentMode { get; set; }

        public bool IsPayInTaxiEnabled { get; set; }

        public bool IsChargeAccountPaymentEnabled { get; set; }

        /// <summary>
        /// Despite the Is prefix this is an enum, not a bool; a new instance holds NotSet, which is
        /// distinct from None.
        /// </summary>
        public OutOfAppPaymentDisabled IsPaymentOutOfAppDisabled { get; set; }

        public bool AllowUsersToOptOutOfCardOnFileConfirmation { get; set; }

        public bool PromptForCardOnFileConfirmation { get; set; }

        /// <summary>
        /// Seconds.
        /// </summary>
        public int UnpairingTimeOut { get; set; }

        public bool AskForCVVAtBooking { get; set; }

        public bool EnableAddressVerification { get; set; }

        public bool DisableAMEX { get; set; }

        public Country DriverCountryCode { get; set; }

        /// <summary>
        /// Stays null on a new instance, since no constructor here creates it.
        /// </summary>
        public JudopayPaymentSettings JudopayPaymentSettings { get; set; }
    }

    public class JudopayPaymentSettings
    {
        public string JudoId { get; set; }

        public string AppToken { get; set; }

        public string AppSecret { get; set; }

        public bool IsSandbox { get; set; }
    }
}
