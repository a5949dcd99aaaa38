namespace BeltaFen.Core.Validations
{
    /// <summary>
    /// The expiry month ("01" to "12") with the year in YearValue is not in the past; passes while
    /// either is still empty.
    /// </summary>
    public class CheckExpMonthRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public ValidatableObject<string> YearValue { get; set; }

        public bool Check(T value)
        {
            var month = value as string;
            var year = YearValue?.Value;
            if (string.IsNullOrEmpty(month) || string.IsNullOrEmpty(year))
                return true;

            return int.TryParse(month, out var m) && int.TryParse(year, out var y) && CardExpiry.NotExpired(m, y);
        }

        public bool Compare(T value, T compareValue)
        {
            return Check(value);
        }
    }
}
