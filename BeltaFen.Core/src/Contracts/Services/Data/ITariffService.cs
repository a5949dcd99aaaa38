/*
 * Provides the available tariffs as a sequence through one asynchronous call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface ITariffService
    {
        Task<IEnumerable<Tariff>> GetTariffs();
    }
}
