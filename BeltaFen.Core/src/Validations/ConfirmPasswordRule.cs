namespace BeltaFen.Core.Validations
{
    /// <summary>
    /// The confirmation must equal the password given as the compare value; with no password to
    /// compare with, Check passes.
    /// </summary>
    public class ConfirmPasswordRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            return true;
        }

        public bool Compare(T value, T compareValue)
        {
            return Equals(value, compareValue);
        }
    }
}
