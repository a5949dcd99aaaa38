/*
 * Fetches, caches and edits the signed-in user's saved, history and popular addresses through the
 * account REST API, and sets the user's home and work address. Each request goes through the
 * generic repository with the session id from settings, on a path built from the API base URL.
 * Read methods check the Akavache cache first and store server results for five minutes under a
 * fixed key per list. Methods that change saved addresses invalidate the favorites key before
 * calling the server, so the next read refetches. Favorite icons are recomputed from the current
 * user settings on every read, including cache hits.
 */
using Akavache;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;

using Xamarin.Forms.Internals;
using Xamarin.Forms.Maps;

using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
	public class AddressService : BaseService, IAddressService
	{
		/// <summary>
		/// Assigning UriBuilder.Path replaces any path BaseUrl carries, so every request path must
		/// start with the full API prefix.
		/// </summary>
		const string BaseUrl = ApiConstants.BaseApiUrl;
		const string ApiPath = "/SyvoRio/api";

		private readonly IGenericRepository _genericRepository;
		private readonly IUserSettingsDataService _userSettingsDataService;
		private readonly ISettingsService _settingsService;

		/// <summary>
		/// A null cache makes BaseService fall back to BlobCache.LocalMachine.
		/// </summary>
		public AddressService(IGenericRepository genericRepository, ISettingsService settingsService, IUserSettingsDataService userSettingsDataService, IBlobCache cache= null) : base(cache)
		{
			_settingsService = settingsService;
			_genericRepository = genericRepository;
			_userSettingsDataService = userSettingsDataService;
		}

		public async Task DeleteAddress(Guid addressid)
		{
			// Dropped before the delete is sent, so the next GetFavoriteAddresses call goes to the
			// server even if the delete throws.
			Cache.InvalidateObject<List<Address>>("FavoriteAddresses");

			var baseUrl = new UriBuilder(BaseUrl) {
				Path = $"/SyvoRio/api/account/addresses/{addressid.ToString()}",
			};

			await _genericRepository.DeleteAsync(baseUrl.ToString(), _settingsService.SessionIdSetting);
		}

		public async Task<List<Address>> GetFavoriteAddresses()
		{
			// A cache hit still goes through SetFavoriteAddressIcons, because the home and work
			// ids may have changed since the list was cached.
			var addresses = await GetFromCache<List<Address>>("FavoriteAddresses");
			if (addresses != null)
              {
				await SetFavoriteAddressIcons(addresses);
				return addresses;
			}

			var baseUrl = new UriBuilder(BaseUrl) {
				Path = $"{ApiPath}/account/addresses",
			};

			var favAddresses = await _genericRepository.GetAsync<List<Address>>(baseUrl.ToString(), _settingsService.SessionIdSetting);
			if ( favAddresses != null )
			{
				await SetFavoriteAddressIcons(favAddresses);
			}

			// Stored even when the server returned null; in that case the caller receives an empty
			// list.
			Cache.InsertObject<List<Address>>("FavoriteAddresses", favAddresses, DateTimeOffset.Now.AddMinutes(5));

			return favAddresses ?? new List<Address>();
		}

		/// <summary>
		/// Awaited by the caller, so the list is returned with its icons set and a failure reaches
		/// the caller. The Id is compared against home first, so an address that is both home and
		/// work gets "home".
		/// </summary>
		async Task SetFavoriteAddressIcons(List<Address> addresses)
		{
			var userSettings = await _userSettingsDataService.GetUserSettingsAsync();
			foreach (var address in addresses)
			{
				if (address.Id == userSettings.HomeAddressId)
				{
					address.Icon = "home";
				}
				else if (address.Id == userSettings.WorkAddressId)
				{
					address.Icon = "city";
				}
				else
				{
					address.Icon = "map";
				}
			}
		}

		public async Task<List<Address>> GetHistoryAddresses()
		{
			var addresses = await GetFromCache<List<Address>>("HistoryAddresses");
			if (addresses != null)
			{
				return addresses;
			}

				var baseUrl = new UriBuilder(BaseUrl) {
                    Path = $"{ApiPath}/account/addresses/history",
                };
			

			var historyAddresses = await _genericRepository.GetAsync<List<Address>>(baseUrl.ToString(), _settingsService.SessionIdSetting);
			if (historyAddresses != null)
            {
				// The icon is set before caching, so cache hits return entries that are already
				// marked.
				historyAddresses.ForEach(a => a.Icon = "history");
			}

			Cache.InsertObject<List<Address>>("HistoryAddresses", historyAddresses, DateTimeOffset.Now.AddMinutes(5));

			return historyAddresses ?? new List<Address>();
		}

		public List<Address> GetPopularAddresses()
		{
			// Task.Run runs the async method on a thread-pool thread, and Wait blocks the caller
			// until it finishes. An exception surfaces from Wait as an AggregateException.
			var task = Task.Run(() =>
			{
				return GetPopularAddressesAsync();
			});

			task.Wait();

			return task.Result;
		}



		public async Task<List<Address>> GetPopularAddressesAsync()
		{
			var addresses = await GetFromCache<List<Address>>("PopularAddresses");
			if (addresses != null)
            {
				return addresses;
			}

			var baseUrl = new UriBuilder(BaseUrl) {
                        Path = $"{ApiPath}/popularaddresses",
            };

			var popAddresses = await _genericRepository.GetAsync<List<Address>>(baseUrl.ToString(), _settingsService.SessionIdSetting);
			// Unlike the favorites and history lists, a null result is replaced before caching, so
			// an empty popular list is cached and served for five minutes.
			if (popAddresses == null)
			{
				popAddresses = new List<Address>();
			}
			popAddresses.ForEach(a => a.Icon = "bookmark");

			Cache.InsertObject<List<Address>>("PopularAddresses", popAddresses, DateTimeOffset.Now.AddMinutes(5));

			return popAddresses ?? new List<Address>();
		}

		public async Task<string> SaveAddress(SaveAddressRequest saveAddressRequest)
		{
			Cache.InvalidateObject<List<Address>>("FavoriteAddresses");

			var baseUrl = new UriBuilder(BaseUrl) {
				Path = $"{ApiPath}/account/addresses",
			};

			return await _genericRepository.PostAsync<SaveAddressRequest, string>(baseUrl.ToString(), saveAddressRequest, _settingsService.SessionIdSetting);
        }

		/// <summary>
		/// addressType "0" sets the home address and "1" sets the work address. Any other value
		/// clears whichever of home or work currently equals addressId, checking home first, so an
		/// id that is both only clears home. If addressId matches neither, no request is sent and
		/// an empty string is returned.
		/// </summary>
		public async Task<string> UpdateAccountAddresses(Guid userId, Guid addressId, string addressType)
        {
			Cache.InvalidateObject<List<Address>>("UserSettings");

			// Read before branching, though only the clearing branch compares against it.
			var userSettings = await _userSettingsDataService.GetUserSettingsAsync();

            if (addressType == "0") // Home
            {
				var baseUrl = new UriBuilder(BaseUrl) 
				{
					Path = $"{ApiPath}/accounts/{userId}/UpdateAccountHomeAddress"
				};

				var homeAddressRequest = new UpdateAccountHomeAddressRequest
                {
					AccountId = userId,
					AccountHomeAddressId = addressId
                };

                return await _genericRepository.PostAsync<UpdateAccountHomeAddressRequest, string>(baseUrl.ToString(), homeAddressRequest, _settingsService.SessionIdSetting);
            }
			else if(addressType == "1") // Work
            {
				var baseUrl = new UriBuilder(BaseUrl) 
                {
					Path = $"{ApiPath}/accounts/{userId}/UpdateAccountWorkAddress"
				};

				var workAddressRequest = new UpdateAccountWorkAddressRequest
                {
					AccountId = userId,
					AccountWorkAddressId = addressId
				};

                return await _genericRepository.PostAsync<UpdateAccountWorkAddressRequest, string>(baseUrl.ToString(), workAddressRequest, _settingsService.SessionIdSetting);
            }
			else
            {
                if ( (addressId == userSettings.HomeAddressId) )
                {
					var baseUrl = new UriBuilder(BaseUrl) 
					{
						Path = $"{ApiPath}/accounts/{userId}/UpdateAccountHomeAddress"
					};

                    var clearUp = new UpdateAccountHomeAddressRequest
                    {
						AccountId = userId,
						AccountHomeAddressId = Guid.Empty
					};

                    return await _genericRepository.PostAsync<UpdateAccountHomeAddressRequest, string>(baseUrl.ToString(), clearUp, _settingsService.SessionIdSetting);
                }

				if ((addressId == userSettings.WorkAddressId))
				{
					var baseUrl = new UriBuilder(BaseUrl) {
						Path = $"{ApiPath}/accounts/{userId}/UpdateAccountWorkAddress"
					};

                    var clearUp = new UpdateAccountWorkAddressRequest
                    {
						AccountId = userId,
						AccountWorkAddressId = Guid.Empty
					};

                    return await _genericRepository.PostAsync<UpdateAccountWorkAddressRequest, string>(baseUrl.ToString(), clearUp, _settingsService.SessionIdSetting);
				}
			}
            return "";
        }	

		public async Task<string> UpdateAddress(SaveAddressRequest updateAddressRequest)
		{
			// Invalidated first, as in SaveAddress and DeleteAddress, so the edited list is
			// refetched.
			Cache.InvalidateObject<List<Address>>("FavoriteAddresses");

			// The request's Id selects the address in the path, and the whole request is also sent
			// as the PUT body.
			var baseUrl = new UriBuilder(BaseUrl) {
                        Path = $"{ApiPath}/account/addresses/{updateAddressRequest.Id.ToString()}",
            };
        

			return await _genericRepository.PutAsync<SaveAddressRequest, string>(baseUrl.ToString(), updateAddressRequest, _settingsService.SessionIdSetting);
		}

		/// <summary>
		/// Keeps popular addresses whose DistanceTo from position is within that address's own
		/// Range and whose LocationBasedBookingCode passes HasValue, nearest first. For example,
		/// with Range 200, an address at distance 150 is kept and one at 250 is dropped. It goes
		/// through the blocking GetPopularAddresses, so it waits on the cache or the network.
		/// </summary>
		public Address[] FindPopularAddressesInRange(Position position)
		{
			var popularAddresses = GetPopularAddresses().
				Select(a => new { a, distance = position.DistanceTo(new Position(a.Latitude, a.Longitude)) }).
				Where(a => a.distance <= a.a.Range && a.a.LocationBasedBookingCode.HasValue()).OrderBy(a => a.distance).
				Select(a => a.a);

			// The LINQ query is not an array, so this materializes it once; Count and the later
			// ToArray then work on the array instead of rerunning the distance filter.
			var findPopularAddressesNearby = popularAddresses as Address[] ?? popularAddresses.ToArray();

			// Sets AddressType on the matched Address objects themselves.
			findPopularAddressesNearby.ForEach(a => a.AddressType = "popular");

			Console.WriteLine("Found {0} addresses near by.", findPopularAddressesNearby.Count());

			return findPopularAddressesNearby.ToArray();
        }

        /// <summary>
        /// Filters the same popular list, through the blocking call, by exact location type.
        /// </summary>
        public List<Address> GetAddressesForType(AddressLocationType addressLocationType)
        {
            return GetPopularAddresses().Where(a => a.AddressLocationType == addressLocationType).ToList();
        }
    }
}
