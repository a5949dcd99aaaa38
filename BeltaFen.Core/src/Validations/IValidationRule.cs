namespace BeltaFen.Core.Validations
{
    /// <summary>
    /// Interface for control validation rules
    /// </summary>
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }
        /// <summary>
        /// Check tests one value; Compare tests it against a second value.
        /// </summary>
        bool Check(T value);
        bool Compare(T value, T compareValue);
    }
}
