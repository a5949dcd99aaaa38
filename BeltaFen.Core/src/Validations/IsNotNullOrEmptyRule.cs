/*
 * A rule that fails on null and on any value whose ToString is empty or whitespace. Every other
 * value passes, so for a non-string T such as int even 0 is accepted.
 */
namespace BeltaFen.Core.Validations
{
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            return !string.IsNullOrWhiteSpace(value?.ToString());
        }

        public bool Compare(T value, T compareValue)
        {
            return Check(value);
        }
    }
}
