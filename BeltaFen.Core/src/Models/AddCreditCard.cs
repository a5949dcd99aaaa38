/*
 * Holds the details posted when adding a card on file. It has fields for a token and the last four
 * digits, but no field for the full card number.
 */
namespace BeltaFen.Core.Models
{
    public class AddCreditCard
    {
        public string Label { get; set; }

        public string NameOnCard { get; set; }

        public string Last4Digits { get; set; }

        public string ExpirationMonth { get; set; }

        public string ExpirationYear { get; set; }

        public string CreditCardCompany { get; set; }

        public string Token { get; set; }

        public string ZipCode { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string DecisionManagerCreditCardType { get; set; }
    }
}
