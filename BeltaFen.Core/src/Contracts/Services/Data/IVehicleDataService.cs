/*
 * Provides vehicle types, the vehicles available near a coordinate, and a way to send a message to
 * a vehicle's driver for an order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IVehicleDataService
    {
        /// <summary>
        /// The optional filters default to none, and searchRadius defaults to 20000 in units not
        /// fixed here.
        /// </summary>
        Task<List<AvailableVehicle>> GetAvailableVehiclesForLocation(double lat, double lng, int? vehicleType = null, List<string> driverTags = null, List<string> vehicleTags = null, int searchRadius = 20000);
        Task<List<VehicleType>> GetVehicleTypesAsync();
        List<VehicleType> GetVehicleTypes();
        Task<string> SendMessageToDriver(string message, string vehicleNumber, System.Guid orderId);
        List<VehicleType> GetAccessibleVehicles();
    }
}
