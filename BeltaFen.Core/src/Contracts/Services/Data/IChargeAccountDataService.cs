using System.Collections.Generic;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    /// <summary>
    /// Each lookup comes in a blocking and an awaitable form; a failed lookup gives null.
    /// </summary>
    public interface IChargeAccountDataService
    {
        List<ChargeAccount> GetChargeAccounts();
        Task<List<ChargeAccount>> GetChargeAccountsAsync();
        ChargeAccount GetChargeAccount(string accountNumber);
        Task<ChargeAccount> GetChargeAccountAsync(string accountNumber);
        ChargeAccount GetChargeAccountWithCustomerNumber(string accountNumber, string customerNumber, bool hideAnswers);
        Task<ChargeAccount> GetChargeAccountWithCustomerNumberAsync(string accountNumber, string customerNumber, bool hideAnswers);
    }
}
