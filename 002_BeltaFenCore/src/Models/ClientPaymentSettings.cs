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
}
