/*
 * Loads the client's payment settings from the backend and keeps them in the Akavache cache under
 * "ClientPaymentSettings" for five minutes. GetPaymentSettings is a blocking wrapper around the
 * async method. Failures are written to the console and returned as null.
 */
using System;
using System.Threading.Tasks;
using Akavache;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
    public class PaymentSettingsService : BaseService, IPaymentSettingsService
    {
        private readonly ISettingsService _settingsService;
        private readonly IGenericRepository _genericRepository;
      
        public PaymentSettingsService(
            IGenericRepository genericRepository,
            ISettingsService settingsService,
            IBlobCache cache = null) : base(cache)
        {
            _settingsService = settingsService;
            _genericRepository = genericRepository;
        }
      
        public ClientPaymentSettings GetPaymentSettings()
        {
            // Task.Run runs the async method on a thread-pool thread, so its continuations don't
            // need the caller's synchronization context while this thread blocks on Wait.
            Task<ClientPaymentSettings> task = Task.Run(() => GetPaymentSettingsAsync());
            task.Wait();
         
            return task.Result;
        }

        public async Task<ClientPaymentSettings> GetPaymentSettingsAsync()
        {
            try
            {
                // A cached value is returned without any request.
                var cachedResult = await GetFromCache<ClientPaymentSettings>("ClientPaymentSettings");
                if (cachedResult != null) {
                    return cachedResult;
                }
                
                UriBuilder url = new UriBuilder(ApiConstants.BaseApiUrl);
                url.Path = "/SyvoRio/api/settings/payments";

                var result =  await _genericRepository.GetAsync<ClientPaymentSettingsResponse>(url.ToString(), _settingsService.SessionIdSetting);

                // Only the inner settings object is cached, not the response wrapper. A null
                // response throws here and ends in the catch, which returns null.
                Cache.InsertObject<ClientPaymentSettings>("ClientPaymentSettings", result.ClientPaymentSettings, DateTimeOffset.Now.AddMinutes(5));
                return result.ClientPaymentSettings;
            } 
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return null;
            }
        }

        public void SetPaymentSettingsInCache()
        {
      
        }
    }
}
