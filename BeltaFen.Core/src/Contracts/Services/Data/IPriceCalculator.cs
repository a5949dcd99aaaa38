/*
 * Returns a nullable price from a pickup date, an optional distance, duration and vehicle type,
 * and an optional overriding tariff and surcharge.
 */
using System;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IPriceCalculator
    {
        Task<double?> GetPrice(int? distance, DateTime pickupDate, int? durationInSeconds, int? vehicleTypeId, Tariff overriddenTariff = null, double? vehicleTypeSurcharge = null);
    }
}
