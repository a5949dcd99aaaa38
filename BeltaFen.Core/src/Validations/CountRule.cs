using System.Collections;

namespace BeltaFen.Core.Validations
{
    /// <summary>
    /// The collection holds at least one item.
    /// </summary>
    public class CountRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            return value is ICollection items && items.Count > 0;
        }

        public bool Compare(T value, T compareValue)
        {
            return Check(value);
        }
    }
}
