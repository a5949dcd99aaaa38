/*
 * Accepts a string that, once trimmed, holds exactly one "@", no inner whitespace and a dot after
 * the "@"; Compare ignores the compare value.
 */
using System.Text.RegularExpressions;

namespace BeltaFen.Core.Validations
{
    public class EmailRule<T> : IValidationRule<T>
    {
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            return value is string email && EmailPattern.IsMatch(email.Trim());
        }

        public bool Compare(T value, T compareValue)
        {
            return Check(value);
        }
    }
}
