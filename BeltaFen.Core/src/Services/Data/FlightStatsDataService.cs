/*
 * Looks up airline lists and flight terminals through the FlightStats REST API, sending each
 * request through the generic repository with the current session id. Airlines are first read from
 * the blob cache inherited from BaseService, and a freshly fetched list is stored there for five
 * days. Flight lookups are never cached. A terminal lookup builds a flight-status URL from the
 * request and picks the terminal with GetTerminal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Akavache;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;
using BeltaFen.Core.Models.FlightStats;

namespace BeltaFen.Core.Services.Data
{
    public class FlightStatsDataService : BaseService, IFlightStatsDataService
    {
        private readonly IGenericRepository _genericRepository;
        private readonly IUserSettingsDataService _userSettingsDataService;
        private readonly ISettingsService _settingsService;

        /// <summary>
        /// Both values go into the query string of every request, as appId and appKey.
        /// </summary>
        private string AppId = "YOUR_FLIGHTSTATS_APP_ID";
        private string ApplicationKeys = "YOUR_FLIGHTSTATS_APP_KEY";

        public FlightStatsDataService(IGenericRepository genericRepository, ISettingsService settingsService, IUserSettingsDataService  userSettingsDataService, IBlobCache cache = null)
        :base(cache)
        {
            _settingsService = settingsService;
            _genericRepository = genericRepository;
            _userSettingsDataService = userSettingsDataService;
        }

        /// <summary>
        /// A cached list, even an empty one, is returned without a network call. On a failed fetch
        /// nothing is cached and an empty list is returned, so the next call tries the network
        /// again.
        /// </summary>
        public async Task<List<Airline>> GetAirlines()
        {
            var airlines = await GetFromCache<List<Airline>>("Airlines");

            if (airlines != null)
                return airlines;

            var queryString = $"appId={AppId}&appKey={ApplicationKeys}";

            // Create the base uri
            var ub = new UriBuilder("https://api.flightstats.com/")
            {
                // Add the path since its constant
                Path = "/flex/airlines/rest/v1/json/active",

                // Add the query string 
                Query = queryString
            };

            var airlineResponse = await _genericRepository.GetAsync<AirlinesResponse>(ub.ToString(), _settingsService.SessionIdSetting);

            if (airlineResponse != null)
                Cache.InsertObject("Airlines", airlineResponse.Airlines, DateTimeOffset.Now.AddDays(5));

            return airlineResponse?.Airlines ?? new List<Airline>();
        }

        /// <summary>
        /// A pickup queries the flight's arrival ("arr") and a drop-off its departure ("dep"), sent
        /// with utc=false. Date parts are written unpadded, so month 3 appears as 3 in the path.
        /// </summary>
        public async Task<FlightInformation> GetFlightInformation(FlightScheduleRequest flightScheduleRequest)
        {
            // Based on https://developer.flightstats.com/api-docs/flightstatus/v2
            var arrivalOrDeparture = flightScheduleRequest.IsPickup ? "arr" : "dep";

            // Need to get a departure and/or arrival airport information resource
            var queryString = $"appId={AppId}&appKey={ApplicationKeys}&utc=false" + $"&airport={flightScheduleRequest.AirportId}";

            // Create the base uri
            var ub = new UriBuilder("https://api.flightstats.com/")
            {
                // Add the path since its constant
                Path =
                    $"/flex/flightstatus/rest/v2/json/flight/status/{flightScheduleRequest.CarrierCode}/{flightScheduleRequest.FlightNumber}/{arrivalOrDeparture}/" +
                    $"{flightScheduleRequest.Date.Year}/{flightScheduleRequest.Date.Month}/{flightScheduleRequest.Date.Day}",

                // Add the query string 
                Query = queryString
            };

            var flightStatsResponse = await _genericRepository.GetAsync<FlightStatsResponse>(ub.ToString(), _settingsService.SessionIdSetting);

            // A null response leaves no flight statuses to read a terminal from.
            if (flightStatsResponse == null)
                return null;

            var terminal = GetTerminal(flightStatsResponse.FlightStatuses, flightScheduleRequest.IsPickup, flightScheduleRequest.AirportId);
            
            // A terminal that fails the HasValue check gives null instead of a FlightInformation
            // with an empty terminal.
            if (!terminal.HasValue())
                return null;

            return new FlightInformation { Terminal = terminal };
        }

        /// <summary>
        /// Takes the first status whose airport code matches, comparing with SoftEqual. A pickup
        /// reads the arrival terminal and a drop-off reads the departure terminal. Returns null
        /// when nothing matches or the status has no terminal data.
        /// </summary>
        string GetTerminal(IEnumerable<FlightStatus> flightStatuses, bool isPickup, string airportId)
        {
            // Only the first matching status counts; if it has no terminal, later matches are not
            // consulted.
            if (isPickup)
                return flightStatuses.Where(fs => fs.arrivalAirportFsCode.SoftEqual(airportId)).Select(fs => fs.airportResources?.arrivalTerminal).FirstOrDefault();

            return flightStatuses.Where(fs => fs.departureAirportFsCode.SoftEqual(airportId)).Select(fs => fs.airportResources?.departureTerminal).FirstOrDefault();
        }
    }
}
