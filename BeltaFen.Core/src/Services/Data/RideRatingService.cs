/*
 * Reads rating types for a language and submits order ratings, sending the stored session id on
 * each request. Rating types are read from the cache first. On a miss they come from the
 * ratingtypes endpoint and are cached per language for five minutes. Saving ratings posts straight
 * to the server with no caching.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Akavache;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
    public class RideRatingService : BaseService, IRideRatingService
    {
        private readonly IGenericRepository _genericRepository;
        private readonly ISettingsService _settingsService;

        public RideRatingService(
            IGenericRepository genericRepository,
            ISettingsService settingsService,
            IBlobCache cache = null) : base(cache)
        {
            _settingsService = settingsService;
            _genericRepository = genericRepository;
        }

        /// <summary>
        /// The language appears in both the cache key and the path. For example, "en" gives the key
        /// "RatingTypes/en" and the path "/SyvoRio/api/ratingtypes/en".
        /// </summary>
        public async Task<List<RatingTypesResponse>> GetRatingTypes(string language)
        {
            // Each language is cached under its own key.
            var cachedResult = await GetFromCache<List<RatingTypesResponse>>($"RatingTypes/{language}");
            if (cachedResult != null)
                return cachedResult;

            var outcallUrl = new UriBuilder(ApiConstants.BaseApiUrl)
            {
                Path = $"/SyvoRio/api/ratingtypes/{language}"
            };

            var result = await _genericRepository.GetAsync<List<RatingTypesResponse>>(
                outcallUrl.ToString(), _settingsService.SessionIdSetting);

            // Cache the response for 5 minutes
            Cache.InsertObject($"RatingTypes/{language}", result, DateTimeOffset.Now.AddMinutes(5));

            // Unlike the promotions call, a null result is passed back to the caller unchanged.
            return result;
        }

        public async Task SaveOrderRatings(OrderRatingRequest orderRatingRequest)
        {
            var outcallUrl = new UriBuilder(ApiConstants.BaseApiUrl)
            {
                Path = $"/SyvoRio/api/ratings"
            };

            // The response is typed as string but is not read. Completion of the await is the only
            // outcome the caller sees.
            await _genericRepository.PostAsync<OrderRatingRequest, string>(
                outcallUrl.ToString(), orderRatingRequest, _settingsService.SessionIdSetting);
        }
    }
}
