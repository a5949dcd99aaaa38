/*
 * Declares the airline list lookup and the flight information lookup for a schedule request.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BeltaFen.Core.Models.FlightStats;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IFlightStatsDataService
    {
        Task<List<Airline>> GetAirlines();
        Task<FlightInformation> GetFlightInformation(FlightScheduleRequest flightScheduleRequest);
    }
}
