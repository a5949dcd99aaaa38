/*
 * Declares fare lookups from origin and destination coordinates, postal codes, account and
 * customer numbers, vehicle type and an optional pickup date. GetFare also takes a nullable trip
 * duration. A third overload takes a whole CreateOrderRequest instead of separate values, and
 * every lookup returns a DirectionInfo.
 */
using System;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IFareEstimatorService
    {
        Task<DirectionInfo> GetFare(double originLat, double originLng, double destinationLat, double destinationLng, string pickupPostalCode, string dropoffPostalCode, string accountNumber, string customerNumber, int? tripDuration, int vehicleTypeId, DateTime? pickupDate = null);
        Task<DirectionInfo> GetFareEstimate(double originLat, double originLng, double destinationLat, double destinationLng, string pickupPostalCode, string dropoffPostalCode, string accountNumber, string customerNumber, int vehicleTypeId, DateTime? pickupDate = null);
        Task<DirectionInfo> GetFareEstimate(CreateOrderRequest order);
    }
}
