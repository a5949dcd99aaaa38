/*
 * Turns free text typed by the user into address suggestions from the HERE Places autosuggest
 * endpoint, then fills in a chosen suggestion's details with a second request. FindAddress returns
 * nothing itself; it reports results, or an empty array, through the UpdatedResults event, tagged
 * with the caller's search type so listeners can tell searches apart. Each suggestion's Href is
 * kept in PlaceId, and GetAddressDetails requests that link directly, so a suggestion must come
 * from FindAddress before it can be resolved. Both methods then log a maps API event to Firebase
 * Analytics and ignore any failure of that logging.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BeltaFen.Core;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;
using BeltaFen.Core.Models.HERE;

namespace BeltaFen.Core.Services.Data
{
    public class HEREService : IFindLocations
    {
        private IFirebaseAnalyticsService _firebaseAnalyticsService;
        private IGenericRepository _genericRepository;

        const string ApiKey = "YOUR_HERE_API_KEY";
        /// <summary>
        /// Slots 0 to 4 take the key, the escaped query, the search centre as "lat,lng", the radius
        /// from range and the result limit. Only address and place results are requested.
        /// </summary>
        const string URI = "https://places.ls.hereapi.com/places/v1/autosuggest?apiKey={0}&q={1}&in={2};r={3}&tf=plain&size={4}&result_types=address,place";
        /// <summary>
        /// Caps how many suggestions one request asks for.
        /// </summary>
        public const int maxResults = 5;

        /// <summary>
        /// Both dependencies come from the AppContainer service locator, so they must be registered
        /// before this class is created.
        /// </summary>
        public HEREService()
        {
            _firebaseAnalyticsService = AppContainer.Resolve<IFirebaseAnalyticsService>();
            _genericRepository = AppContainer.Resolve<IGenericRepository>();
        }

        /// <summary>
        /// Raised once for each FindAddress call, except when the token is already cancelled just
        /// before the request is sent.
        /// </summary>
        public event EventHandler<AddressSearchEventArgs> UpdatedResults;

        public async void FindAddress(string addressString, double lat, double lng, int range, AddressSearchType addressSearchType, CancellationTokenSource ct)
        {
            // Only queries longer than three characters after trimming reach the service. For
            // example, " ab " trims to length 2 and takes the else branch.
            if (addressString.Trim().Length > 3)
            {
                // The text is escaped so characters such as & or # stay part of the search.
                var url = string.Format(URI, 
                    ApiKey, 
                    Uri.EscapeDataString(addressString), 
                    FormattableString.Invariant($"{lat},{lng}"), 
                    range, 
                    maxResults);

                // Checked after the URL is built and before the request, so a caller that
                // cancelled in the meantime gets no event at all.
                if (ct.IsCancellationRequested)
                    return;

                try
                {
                    var result = await _genericRepository.GetAsync<HEREAutoSuggestResponse>(url, "");

                    List<Address> addressList = new List<Address>();

                    foreach (var res in result.Results)
                    {
                        Address address = new Address();
                        address.FriendlyName = res.Title;
                        // Vicinity may contain line breaks; replacing them with spaces keeps
                        // FullAddress on one line.
                        address.FullAddress = res.Vicinity.Replace("\n", " ");
                        // Marks an unresolved suggestion; GetAddressDetails later replaces this
                        // with "address".
                        address.AddressType = "here-autocomplete";
                        address.Icon = "map-pin";
                        // The place's link is stored here and is used unchanged as the request URL
                        // in GetAddressDetails.
                        address.PlaceId = res.Href;

                        // Position is read as [latitude, longitude]. When it is missing or doesn't
                        // hold exactly two values, the coordinates keep their defaults.
                        if (res.Position != null && res.Position.Length == 2)
                        {
                            address.Latitude = res.Position[0];
                            address.Longitude = res.Position[1];
                        }

                        addressList.Add(address);
                    }

                    UpdatedResults?.Invoke(this, new AddressSearchEventArgs { SearchResults = addressList.ToArray(), SearchType = addressSearchType });
                }
                catch
                {
                    // On any failure the token is cancelled and an empty result is published, so
                    // listeners clear their list instead of waiting.
                    ct.Cancel();
                    UpdatedResults?.Invoke(this, new AddressSearchEventArgs { SearchResults = new Address[] { }, SearchType = addressSearchType });
                }

                try
                {
                    _firebaseAnalyticsService?.SendMapsAPIEvent("HERE_Autocomplete", "FindAddress", ApiKey);
                }
                catch (Exception)
                {

                }

                return;
            }
            else
            {
                // Short input ends the search the same way as a failure: the token is cancelled
                // and an empty array is published.
                ct.Cancel();
                UpdatedResults?.Invoke(this, new AddressSearchEventArgs { SearchResults = new Address[] { }, SearchType = addressSearchType });
            }
        }

        /// <summary>
        /// Requests the suggestion's PlaceId link and rewrites the same Address object as a full
        /// address. If any step throws, the object is returned as far as it was updated before the
        /// exception.
        /// </summary>
        public async Task<Address> GetAddressDetails(Address address)
        {
            try
            {
                var place = await _genericRepository.GetAsync<HEREPlaceResponse>(address.PlaceId, "");
                
                address.AddressType = "address";
                // Keeps the suggestion's existing title and only falls back to the place name when
                // the title is empty.
                address.FriendlyName = !address.FriendlyName.IsNullOrEmpty() ? address.FriendlyName : place.Name;
                address.FullAddress = place.Name;
                // Clearing PlaceId marks the address as already resolved.
                address.PlaceId = "" ;
                address.StreetNumber = place.Location.Address.House;
                address.Street = place.Location.Address.Street;
                address.City = place.Location.Address.City;
                // Prefers the state code. For example, when StateCode is empty, the full State
                // name is used instead.
                address.State = place.Location.Address.StateCode.IsNullOrEmpty() ? place.Location.Address.State : place.Location.Address.StateCode;
                address.ZipCode = place.Location.Address.PostalCode;
                address.Icon = "map";
            }
            catch (Exception)
            {
            }

            try
            {
                _firebaseAnalyticsService?.SendMapsAPIEvent("HERE_Places", "GetAddressDetails", ApiKey);
            }
            catch (Exception)
            {

            }

            return address;
        }
    }
}
