using System;

namespace BeltaFen.Core.Models
{
    public class CreditCard
    {
        public Guid CreditCardId { get; set; }

        public string Label { get; set; }

        public string NameOnCard { get; set; }

        public string Last4Digits { get; set; }

        public string ExpirationMonth { get; set; }

        public string ExpirationYear { get; set; }

        public string CreditCardCompany { get; set; }

        public string ZipCode { get; set; }

        public bool IsDefault { get; set; }
    }
}
