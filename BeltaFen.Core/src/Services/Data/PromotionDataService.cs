/*
 * Fetches the promotions list from the server for the current session, and returns a cached copy
 * when one exists. A fresh response is stored under the "Promotions" key for 30 seconds. A null
 * response reaches callers as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
    public class PromotionDataService : BaseService, IPromotionDataService
    {
        private readonly IGenericRepository _genericRepository;
        private readonly ISettingsService _settingsService;
        private readonly IUserSettingsDataService _userSettingsDataService;

        public PromotionDataService(
            IGenericRepository genericRepository,
            ISettingsService settingsService,
            IUserSettingsDataService userSettingsDataService,
            Akavache.IBlobCache cache = null) : base(cache)
        {
            _settingsService = settingsService;
            _genericRepository = genericRepository;
            _userSettingsDataService = userSettingsDataService;
        }

        public async Task<List<Promotion>> GetPromotions()
        {
            // Any non-null value from the cache skips the network call.
            var cachedPromotions = await GetFromCache<List<Promotion>>("Promotions");
            if (cachedPromotions != null)
                return cachedPromotions;

            var outcallUrl = new UriBuilder(ApiConstants.BaseApiUrl)
            {
                Path = $"/SyvoRio/api/promotions"
            };

            var result = await _genericRepository.GetAsync<List<Promotion>>(
                outcallUrl.ToString(), _settingsService.SessionIdSetting);

            // Cache the response for 30 seconds
            Cache.InsertObject("Promotions", result, DateTimeOffset.Now.AddSeconds(30));

            // Only the returned value is swapped for an empty list, so callers can enumerate it
            // without a null check.
            return result ?? new List<Promotion>();
        }
    }
}
