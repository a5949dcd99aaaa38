/*
 * Reads charge accounts from the API, sending the stored session id with every request. Only the
 * full list goes through the base class cache, under the key "ChargeAccounts". Each async lookup
 * has a synchronous twin that runs it on the thread pool and blocks for its result. Callers of
 * either form must check for null, because failures come back as null rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Akavache;

using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
    /// <summary>
    /// Account lists are cached for 60 minutes; single-account lookups always hit the server. All
    /// failures are logged and turned into null.
    /// </summary>
    public class ChargeAccountDataService : BaseService, IChargeAccountDataService
    {
        const string BaseUrl = ApiConstants.BaseApiUrl;
        const string ApiPath = "/SyvoRio/api";

        private readonly ISettingsService _settingsService;
        private readonly IGenericRepository _genericRepository;

        /// <summary>
        /// The optional cache goes to the base class, whose Cache property and GetFromCache helper
        /// are what GetChargeAccountsAsync reads and writes.
        /// </summary>
        public ChargeAccountDataService(IGenericRepository genericRepository, ISettingsService settingsService, IBlobCache cache = null) : base(cache)
        {
            _settingsService = settingsService;
            _genericRepository = genericRepository;
        }

        /// <summary>
        /// Blocking wrappers below run the async call on the thread pool and wait. A null from the
        /// async version passes straight through.
        /// </summary>
        public List<ChargeAccount> GetChargeAccounts()
        {
            // Task.Run starts the async method on a pool thread, so its awaits do not need the
            // blocked caller's thread to resume.
            var task = Task.Run(async () =>
            {
                return await GetChargeAccountsAsync();
            });

            // Wait only throws if GetChargeAccountsAsync itself throws, and its catch blocks cover
            // the whole body. In practice a failure therefore reaches the caller as a null Result,
            // not as an AggregateException.
            task.Wait();

            return task.Result;
        }

        public async Task<List<ChargeAccount>> GetChargeAccountsAsync()
        {
            try
            {
                // A null from the cache is treated as a miss. Any other list, including an empty
                // one, is returned without a request for up to 60 minutes.
                var results = await GetFromCache<List<ChargeAccount>>("ChargeAccounts");
                if (results == null)
                {
                    var baseUrl = new UriBuilder(BaseUrl) {
                                Path = $"{ApiPath}/admin/accountscharge",
                };
                

                    // The session id is read at call time, so a list fetched under one session can
                    // be served from the cache after the session changes.
                    results = await _genericRepository.GetAsync<List<ChargeAccount>>(baseUrl.ToString(), _settingsService.SessionIdSetting);

                    // A null response is cached as well, and since null reads as a miss, the next
                    // call refetches.
                    Cache.InsertObject<List<ChargeAccount>>("ChargeAccounts", results, DateTimeOffset.Now.AddMinutes(60));
                }
                return results;
            }
            catch (Exceptions.HttpRequestExceptionEx ex)
            {
                // C# requires this more specific catch to come before the general one. Both log
                // only the message and return null.
                Console.WriteLine(ex.Message);
                return null;
            }
            catch (Exception ex)
            {
                // This also catches cache and deserialization errors, since GetFromCache and
                // GetAsync both run inside the try.
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        public ChargeAccount GetChargeAccount(string accountNumber)
        {
            var task = Task.Run(async () =>
            {
                return await GetChargeAccountAsync(accountNumber);
            });

            task.Wait();

            return task.Result;
        }

        public async Task<ChargeAccount> GetChargeAccountAsync(string accountNumber)
        {
            try
            {
                // A null accountNumber interpolates as an empty string, leaving
                // "/SyvoRio/api/admin/accountscharge/" with a trailing slash.
                var baseUrl = new UriBuilder(BaseUrl) {
                                Path = $"{ApiPath}/admin/accountscharge/{accountNumber}",
                };



                return await _genericRepository.GetAsync<ChargeAccount>(baseUrl.ToString(), _settingsService.SessionIdSetting);
            }
            catch (Exceptions.HttpRequestExceptionEx ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        public ChargeAccount GetChargeAccountWithCustomerNumber(string accountNumber, string customerNumber, bool hideAnswers)
        {
            var task = Task.Run(async () =>
            {
                return await GetChargeAccountWithCustomerNumberAsync(accountNumber, customerNumber, hideAnswers);
            });

            task.Wait();

            return task.Result;
        }

        public async Task<ChargeAccount> GetChargeAccountWithCustomerNumberAsync(string accountNumber, string customerNumber, bool hideAnswers)
        {
            // For example, accountNumber "A1", customerNumber "C2" and hideAnswers true build the
            // path "/SyvoRio/api/admin/accountscharge/A1/C2/True".
            try
            {
                // hideAnswers goes into the path as bool.ToString(), that is "True" or "False".
                var baseUrl = new UriBuilder(BaseUrl) {
                                Path = $"{ApiPath}/admin/accountscharge/{accountNumber}/{customerNumber}/{hideAnswers}",
                };
                

                return await _genericRepository.GetAsync<ChargeAccount>(baseUrl.ToString(), _settingsService.SessionIdSetting);
            }
            catch (Exceptions.HttpRequestExceptionEx ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

    }
}
