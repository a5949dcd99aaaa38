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

        /// <summary>
        /// First day of the expiry month, null when month or year is not a number.
        /// </summary>
        public DateTime? ExpDate => int.TryParse(ExpirationMonth, out var month) && int.TryParse(ExpirationYear, out var year) && month >= 1 && month <= 12 && year >= 1
            ? new DateTime(year < 100 ? 2000 + year : year, month, 1)
            : (DateTime?)null;

        public string CreditCardCompany { get; set; }

        public string ZipCode { get; set; }

        public bool IsDefault { get; set; }
    }
}
