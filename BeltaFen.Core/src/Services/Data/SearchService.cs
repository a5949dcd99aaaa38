/*
 * Runs a text search near a given location and hands results back by events rather than return
 * values. Phrases that do not start with a number go to IPlaceMarkSearch, whose PlacesRetrieved
 * event the constructor subscribes to; each result is forwarded to the callback stored by the most
 * recent Search call. Phrases starting with a number instead subscribe to IFindLocations updates,
 * which are re-raised as UpdatedFindLocationResults. The search radius is read from system
 * settings before any search starts.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using Akavache;
using Newtonsoft.Json;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;
using Location = Xamarin.Essentials.Location;

namespace BeltaFen.Core.Services.Data
{
    public class SearchService : ISearchService
    {
        private readonly ISystemSettingsDataService _systemSettingsDataService;
        private readonly ILocationService _locationService;
        private IPlaceMarkSearch _placeMarkSearch;

        /// <summary>
        /// Holds the callback from the latest Search call. Results from an earlier search that
        /// arrive later are also delivered to whichever callback was passed last.
        /// </summary>
        private PlacesRetrievedEventHandler _eventHandler;
        public event EventHandler<ObservableCollection<Address>> UpdatedFindLocationResults;

        public SearchService(ISystemSettingsDataService systemSettingsDataService,
            ILocationService locationService, IPlaceMarkSearch placeMarkSearch)
        {
            _systemSettingsDataService = systemSettingsDataService;
            _locationService = locationService;
            _placeMarkSearch = placeMarkSearch;
            // Subscribed once for the lifetime of the service. Place results reach callers only
            // through this event, not through the awaited SearchForPlaces call.
            _placeMarkSearch.PlacesRetrieved += OnPlacesRetrieved;
        }

        private void OnPlacesRetrieved(ObservableCollection<Address> result)
        {
            _eventHandler(result);
        }

        public async void Search(string searchPhrase, Location location,
            PlacesRetrievedEventHandler placesRetrievedEventHandler, CancellationToken ct)
        {
            var addresses = new ObservableCollection<Address>();
            await _systemSettingsDataService.GetSettingValueAsync<DistanceFormat>("DistanceFormat");

            // The callback is stored before the location check, so a call that returns early for a
            // null location still replaces the callback that OnPlacesRetrieved uses.
            _eventHandler = placesRetrievedEventHandler;
            Console.WriteLine("In search with text: " + searchPhrase);

            try
            {
                var radius = 25000;
                // The setting replaces the 25000 default whenever it is read successfully. If
                // reading throws, the catch block logs the error and returns before any search
                // starts.
                radius =
                    await _systemSettingsDataService.GetSettingValueAsync<int>(
                        "NearbyPlacesService.DefaultRadius");
                await _systemSettingsDataService.GetSettingValueAsync<string>(
                        "GeoLoc.SearchFilter");

                // If we don't have the last known location then let's bail out
                if (location == null)
                    return;

                // Centres the place search on the caller's coordinates, using the radius read from
                // settings.
                _placeMarkSearch.Bias = new LocationBias(location.Latitude, location.Longitude, radius);

                addresses.Clear();

                // If the search phrase doesn't begin with a number, search for places
                if (!searchPhrase.StartsWithNumber())
                {
                    // Results arrive later through PlacesRetrieved, then OnPlacesRetrieved, then
                    // the stored callback. The token lets the caller cancel the request.
                    await _placeMarkSearch.SearchForPlaces(searchPhrase, ct);
                }
                // The user must be typing an address so listen for location results
                else
                {
                    // The handler is removed before it is added, so repeated searches keep one
                    // subscription and each update raises UpdatedFindLocationResults once.
                    var findLocations = Xamarin.Forms.DependencyService.Get<IFindLocations>();
                    findLocations.UpdatedResults -= FindLocations_UpdatedResults;
                    findLocations.UpdatedResults += FindLocations_UpdatedResults;
                }

            }
            catch (Exception ex)
            {
                // A failure while reading settings or starting the search is only written to the
                // console. The caller's callback is not invoked from here.
                System.Console.WriteLine(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Passes the addresses found on to UpdatedFindLocationResults.
        /// </summary>
        private void FindLocations_UpdatedResults(object sender, AddressSearchEventArgs e)
        {
            // Each update builds a new collection from the search results, so subscribers never
            // share one instance across updates.
            var addresses = e.SearchResults.ToObservableCollection();

            // With no subscribers, the update is dropped.
            if (UpdatedFindLocationResults != null)
                UpdatedFindLocationResults(this, addresses);
        }
    }
}
