/*
 * Loads the pickup point reference list and keeps it in the Akavache cache under "PickupPoints"
 * for five minutes. Two blocking wrappers sit on top of the async loader; one of them filters by
 * booking code. GetTerminal posts a flight schedule request and returns the resulting
 * FlightInformation without caching.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Akavache;
using BeltaFen.Core;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;
using BeltaFen.Core.Models.FlightStats;

namespace BeltaFen.Core.Services.Data
{
    public class PickupPointDataService : BaseService, IPickupPointDataService
    {
        private readonly IGenericRepository _genericRepository;
        private readonly IUserSettingsDataService _userSettingsDataService;
        private readonly ISettingsService _settingsService;

        public PickupPointDataService(
            IGenericRepository genericRepository,
            ISettingsService settingsService,
            IUserSettingsDataService userSettingsDataService,
            IBlobCache cache = null) : base(cache)
        {
            _settingsService = settingsService;
            _genericRepository = genericRepository;
            _userSettingsDataService = userSettingsDataService;
        }

        /// <summary>
        /// Gets the pickup points for code.
        /// </summary>
        /// <returns>List of pickup points</returns>
        public List<PickupPoint> GetPickupPointsForCode(string code)
        {
            // Wait wraps any exception from the loader in an AggregateException.
            var task = Task.Run(() => GetPickupPointsAsync());
            task.Wait();

            // Matches LocationBasedBookingCode exactly; when nothing matches, the result is an
            // empty list.
            return task.Result.Where(p => p.LocationBasedBookingCode == code).ToList();
        }

        public List<PickupPoint> GetPickupPoints()
        {
            var task = Task.Run(() => GetPickupPointsAsync());
            task.Wait();
            
            return task.Result;
        }

        public async Task<List<PickupPoint>> GetPickupPointsAsync()
        {

            var cachedResult = await GetFromCache<List<PickupPoint>>("PickupPoints");
            if (cachedResult != null)
            {
                return cachedResult;
            }

            var url = new System.UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = "/SyvoRio/api/references/pickuppoint";

            var result = await _genericRepository.GetAsync<List<PickupPoint>>(url.ToString(), _settingsService.SessionIdSetting);

            // The response is cached before the null check.
            Cache.InsertObject<List<PickupPoint>>("PickupPoints", result, System.DateTimeOffset.Now.AddMinutes(5));

            // Callers never get null from this method: a cache hit is non-null, and a null
            // response becomes an empty list.
            return result ?? new List<PickupPoint>();
        }

        /// <summary>
        /// Each call posts to the server; nothing is cached here.
        /// </summary>
        public async Task<FlightInformation> GetTerminal(FlightScheduleRequest request)
        {
            var url = new System.UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = "/SyvoRio/api/flightSchedule";

            return await _genericRepository.PostAsync<FlightScheduleRequest, FlightInformation>(url.ToString(), request, _settingsService.SessionIdSetting);
        }
    }
}
