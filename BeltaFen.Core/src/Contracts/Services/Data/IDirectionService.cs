using System;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    /// <summary>
    /// Distance, duration and price of a trip from the booking API.
    /// </summary>
    public interface IDirectionService
    {
        Task<DirectionInfo> GetDirectionInfo(double originLatitude, double originLongitude, double destinationLatitude, double destinationLongitude, int vehicleTypeId, DateTime? date = null, double? vehicleTypeSurcharge = null);
    }
}
