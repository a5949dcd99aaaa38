/*
 * Provides the client payment settings through an asynchronous method and a synchronous method.
 */
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IPaymentSettingsService
    {
        Task<ClientPaymentSettings> GetPaymentSettingsAsync();
        ClientPaymentSettings GetPaymentSettings();
    }
}
