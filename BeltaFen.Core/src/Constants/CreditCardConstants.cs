/*
 * Card-related relative paths; deriving from ApiConstants lets BaseApiUrl and every other API path
 * also be referenced through CreditCardConstants.
 */
namespace BeltaFen.Core.Constants
{
    public class CreditCardConstants : ApiConstants
    {
        public const string CreditCardEndPoint = "/SyvoRio/api/account/creditcards";
        public const string UpdateCreditCardEndPoint = "/SyvoRio/api/account/updatecreditcard";
        /// <summary>
        /// Delete, info and deleteToken paths take one {0} slot; the update paths take none.
        /// </summary>
        public const string DeleteCreditCardEndPoint = "/SyvoRio/api/account/creditcards/{0}";
        public const string CreditCardInfoEndPoint = "/SyvoRio/api/account/creditcardinfo/{0}";
        /// <summary>
        /// Sits under payments, beside TokenizeCardEndPoint, rather than under account.
        /// </summary>
        public const string DeleteTokenizedCreditcardEndPoint = "/SyvoRio/api/payments/deleteToken/{0}";
        public const string DeleteCreditCardsWithAccountEndPoint = "/SyvoRio/api/account/DeleteCreditCardsWithAccount/{0}";
        public const string UpdateCreditCardLabelEndPoint = "/SyvoRio/api/account/creditcard/updatelabel";
        public const string UpdateDefaultCreditCardEndPoint = "/SyvoRio/api/account/creditcard/updatedefault";
        public const string UpdateCreditCardZipCode = "/SyvoRio/api/account/creditcard/updatezipcode";
    }
}
