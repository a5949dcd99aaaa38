using System;
using System.Text.RegularExpressions;

namespace BeltaFen.Core.Validations
{
    /// <summary>
    /// An expiry date written "MM/YY" whose month has not ended.
    /// </summary>
    public class CreditCardExpiryDateRule<T> : IValidationRule<T>
    {
        private static readonly Regex ExpiryPattern = new Regex(@"^(\d{2})/(\d{2})$");

        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            var match = ExpiryPattern.Match(value as string ?? "");
            if (!match.Success)
                return false;

            var month = int.Parse(match.Groups[1].Value);
            var year = 2000 + int.Parse(match.Groups[2].Value);

            return month >= 1 && month <= 12 && CardExpiry.NotExpired(month, year);
        }

        public bool Compare(T value, T compareValue)
        {
            return Check(value);
        }
    }

    internal static class CardExpiry
    {
        /// <summary>
        /// A card is good to the end of its expiry month.
        /// </summary>
        public static bool NotExpired(int month, int year)
        {
            var today = DateTime.Today;
            return year > today.Year || (year == today.Year && month >= today.Month);
        }
    }
}
