/*
 * Provides pickup points, either all of them (asynchronously or synchronously) or only those for a
 * given code.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IPickupPointDataService
    {
        Task<List<PickupPoint>> GetPickupPointsAsync();
        List<PickupPoint> GetPickupPoints();
        List<PickupPoint> GetPickupPointsForCode(string code);
    }
}
