namespace BeltaFen.Core.Constants
{
    /// <summary>
    /// Message keys; the same values as MessagingConstants.
    /// </summary>
    public class StringConstants
    {
        public const string CreditCardListUpdated = MessagingConstants.CreditCardListUpdated;
        public const string DeleteCreditCard = MessagingConstants.DeleteCreditCard;
    }
}
