/*
 * A validation rule that accepts a value only if it is a string of 12 to 19 characters, all
 * digits, whose Luhn sum is a multiple of ten. Any other type, and any non-digit character such as
 * a space, fails.
 */
using System.Linq;

namespace BeltaFen.Core.Validations
{
    /// <summary>
    /// 12 to 19 digits whose Luhn checksum holds.
    /// </summary>
    public class CreditCardNumberRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (!(value is string number) || number.Length < 12 || number.Length > 19 || !number.All(char.IsDigit))
                return false;

            var sum = 0;
            for (var i = 0; i < number.Length; i++)
            {
                // Walks from the rightmost digit and doubles every second one (odd i), taking 9
                // off a two-digit result, so 7 becomes 14 and then 5. For 4111111111111111 the sum
                // is 30, so that number passes.
                var digit = number[number.Length - 1 - i] - '0';
                if (i % 2 == 1)
                {
                    digit *= 2;
                    if (digit > 9)
                        digit -= 9;
                }
                sum += digit;
            }

            return sum % 10 == 0;
        }

        /// <summary>
        /// compareValue is ignored, so this is the same check as Check.
        /// </summary>
        public bool Compare(T value, T compareValue)
        {
            return Check(value);
        }
    }
}
