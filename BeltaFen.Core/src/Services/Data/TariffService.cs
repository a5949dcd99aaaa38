/*
 * Fetches the tariff list from the admin tariffs endpoint using the stored session id. It returns
 * a cached copy when one exists, and otherwise caches the response under "Tariffs" for five
 * minutes. Unlike the other services here, it declares no service interface, and its cache
 * parameter has no default.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Polly;
using Akavache;
using Newtonsoft.Json;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;
using BeltaFen.Core.Enumerations;

namespace BeltaFen.Core.Services.Data
{
    public class TariffService : BaseService
    {
        private readonly IGenericRepository _genericRepository;
        private readonly ISettingsService _settingsService;

        public TariffService(
            IGenericRepository genericRepository,
            ISettingsService settingsService, IBlobCache cache) : base(cache)
        {
            _settingsService = settingsService;
            _genericRepository = genericRepository;
        }

        public async Task<IEnumerable<Tariff>> GetTariffs()
        {
            // Any non-null cached sequence is returned without contacting the server.
            var cachedTariffs = await GetFromCache<IEnumerable<Tariff>>("Tariffs");
            if (cachedTariffs != null)
                return cachedTariffs;

            var outcallUrl = new UriBuilder(ApiConstants.BaseApiUrl)
            {
                Path = $"/SyvoRio/api/admin/tariffs"
            };

            var result = await _genericRepository.GetAsync<IEnumerable<Tariff>>(
                outcallUrl.ToString(), _settingsService.SessionIdSetting);

            // Cache the response for 5 minutes
            Cache.InsertObject("Tariffs", result, DateTimeOffset.Now.AddMinutes(5));

            // A null response is cached and returned as is, with no empty-list fallback.
            return result;
        }
    }
}
