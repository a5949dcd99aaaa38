using BeltaFen.Core.Contracts.Services.Data;

namespace BeltaFen.Core.Validations
{
    /// <summary>
    /// The customer number belongs to the charge account given as the compare value, as the
    /// server knows it; with no account to compare with, Check passes.
    /// </summary>
    public class ChargeAccountCustomerRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public IChargeAccountDataService ChargeAccountDataService { get; set; }

        public bool Check(T value)
        {
            return true;
        }

        public bool Compare(T value, T compareValue)
        {
            return ChargeAccountDataService.GetChargeAccountWithCustomerNumber(compareValue?.ToString(), value?.ToString(), true) != null;
        }
    }
}
