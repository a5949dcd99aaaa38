/*
 * Provides the list of promotions through one asynchronous call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IPromotionDataService
    {
        Task<List<Promotion>> GetPromotions();
    }
}
