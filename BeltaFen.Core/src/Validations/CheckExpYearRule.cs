namespace BeltaFen.Core.Validations
{
    /// <summary>
    /// The expiry year (four digits) with the month in MonthValue is not in the past; passes while
    /// either is still empty.
    /// </summary>
    public class CheckExpYearRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public ValidatableObject<string> MonthValue { get; set; }

        public bool Check(T value)
        {
            var year = value as string;
            var month = MonthValue?.Value;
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
