using BeltaFen.Core.Contracts.Services.Data;

namespace BeltaFen.Core.Validations
{
    /// <summary>
    /// The account number names a charge account the server knows.
    /// </summary>
    public class ChargeAccountRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public IChargeAccountDataService ChargeAccountDataService { get; set; }

        public bool Check(T value)
        {
            return ChargeAccountDataService.GetChargeAccount(value?.ToString()) != null;
        }

        public bool Compare(T value, T compareValue)
        {
            return Check(value);
        }
    }
}
