using PhoneNumbers;

namespace BeltaFen.Core.Validations
{
    /// <summary>
    /// A number valid for its country; one written without a "+" prefix is read as North
    /// American, the country accounts are registered with.
    /// </summary>
    public class PhoneNumberRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (!(value is string text) || string.IsNullOrWhiteSpace(text))
                return false;

            var util = PhoneNumberUtil.GetInstance();
            try
            {
                return util.IsValidNumber(util.Parse(text, "US"));
            }
            catch (NumberParseException)
            {
                return false;
            }
        }

        public bool Compare(T value, T compareValue)
        {
            return Check(value);
        }
    }
}
