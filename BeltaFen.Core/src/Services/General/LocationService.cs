/*
 * Wraps Xamarin.Essentials geolocation, geocoding and distance calls, and turns platform failures
 * into null, an empty list or infinity rather than exceptions. GetUserCurrentLocation is the one
 * source of a fresh fix. The placemark lookup for the user and all four user-distance methods go
 * through it, and it stores each fix in a shared field. Reverse and forward geocoding report each
 * successful platform call to the analytics service, tagged with a per-platform label chosen in
 * the constructor. The distance helpers come in async forms and in blocking forms that wait on a
 * thread-pool task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using BeltaFen.Core.Contracts.Models;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using Xamarin.Forms;

namespace BeltaFen.Core.Services.General
{

    public class LocationService : ILocationService
    {
        /// <summary>
        /// Last fix, stored by GetUserCurrentLocation and by InitializeUserLocation.
        /// </summary>
        Xamarin.Essentials.Location _location;
        private IFirebaseAnalyticsService _firebaseAnalyticsService;
        private String apiKey;

        public LocationService(IFirebaseAnalyticsService firebaseAnalyticsService) {
            _firebaseAnalyticsService = firebaseAnalyticsService;
            // Reduces the platform to two cases, so every platform other than iOS is treated as
            // Android.
            apiKey = Xamarin.Forms.Device.RuntimePlatform == "iOS" ? "iOS" : "Android";
            // The label is used by no request here; it only travels as the third argument of each
            // SendMapsAPIEvent call.
            apiKey = apiKey == "iOS" ? "iOS Maps used" : "YOUR_GOOGLE_MAPS_API_KEY";
        }

        /// <summary>
        /// Returns the fix the OS has cached without asking for a new one, so it may be old.
        /// Failures are logged and give null, the same result as when the OS has no cached fix.
        /// </summary>
        public async Task<Xamarin.Essentials.Location> LastUserLocation()
        {
            try
            {
                Xamarin.Essentials.Location location = await Xamarin.Essentials.Geolocation.GetLastKnownLocationAsync();

                if (location != null)
                {
                    Console.WriteLine($"Latitude: {location.Latitude}, Longitude: {location.Longitude}, Altitude: {location.Altitude}");
                    return location;
                }
            }
            catch (Xamarin.Essentials.FeatureNotSupportedException fnsEx)
            {
                // Handle not supported on device exception
                Console.WriteLine(fnsEx.Message);
            }
            catch (Xamarin.Essentials.PermissionException pEx)
            {
                // Handle permission exception
                Console.WriteLine(pEx.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Combines a fresh fix with reverse geocoding of its coordinates; a missing fix returns
        /// null before any geocoding or analytics event.
        /// </summary>
        public async Task<Xamarin.Essentials.Placemark> GetPlacemarkForUsersCurrentLocation()
        {
            Xamarin.Essentials.Location location = await GetUserCurrentLocation();
            if (location == null)
            {
                return null;
            }
            return await GetPlacemarkForCoordinates(location.Latitude, location.Longitude);
        }


        /// <summary>
        /// Reverse geocodes a coordinate pair into all placemarks the platform returns. Failures
        /// give null, not an empty list, unlike GetLocationsForAddress.
        /// </summary>
        public async Task<List<Xamarin.Essentials.Placemark>> GetPlacemarksForCoordinates(double latitude, double longitude)
        {
            try
            {
                var placemarks = await Xamarin.Essentials.Geocoding.GetPlacemarksAsync(latitude, longitude);

                // The analytics event is sent only after the geocoding call succeeds, and any
                // error it raises is swallowed so the placemarks are still returned.
                try {
                    _firebaseAnalyticsService.SendMapsAPIEvent("Geocoding", "GetPlacemarksForCoordinates", apiKey);
                    }
                catch (Exception)
                {

                }
                return placemarks.ToList();
            }
            catch (Xamarin.Essentials.FeatureNotSupportedException fnsEx)
            {
                // Handle not supported on device exception
                Console.WriteLine(fnsEx.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return null;
        }

        public async Task<Xamarin.Essentials.Placemark> GetPlacemarkForCoordinates(double latitude, double longitude)
        {
            try
            {
                // A failed lookup and an empty result both end as null: the ?. covers the null
                // list and FirstOrDefault covers the empty one.
                Xamarin.Essentials.Placemark placemark = (await GetPlacemarksForCoordinates(latitude, longitude))?.FirstOrDefault();
                if (placemark != null)
                {
                    // Use the placemark object.
                    Console.WriteLine(
                        $"AdminArea:       {placemark.AdminArea}\n" +
                        $"CountryCode:     {placemark.CountryCode}\n" +
                        $"CountryName:     {placemark.CountryName}\n" +
                        $"FeatureName:     {placemark.FeatureName}\n" +
                        $"Locality:        {placemark.Locality}\n" +
                        $"PostalCode:      {placemark.PostalCode}\n" +
                        $"SubAdminArea:    {placemark.SubAdminArea}\n" +
                        $"SubLocality:     {placemark.SubLocality}\n" +
                        $"SubThoroughfare: {placemark.SubThoroughfare}\n" +
                        $"Thoroughfare:    {placemark.Thoroughfare}\n");
                    return placemark;
                }
            }
            catch (Xamarin.Essentials.FeatureNotSupportedException)
            {
                // Handle not supported on device exception
            }
            catch (Exception)
            {
                // Handle exception that may have occurred in geocoding
            }
            return null;
        }

        /// <summary>
        /// Distance over the earth's surface in the given units, kilometres by default. A missing
        /// location, such as the user's when no fix is available, is infinitely far.
        /// </summary>
        public double CalculateDistance(Xamarin.Essentials.Location startingLocation, Xamarin.Essentials.Location endingLocation, Xamarin.Essentials.DistanceUnits units = Xamarin.Essentials.DistanceUnits.Kilometers)
        {
            // Infinity keeps callers that compare or sort by distance working; for example,
            // distance < 5 is false and such a location sorts after every real distance.
            if (startingLocation == null || endingLocation == null)
                return double.PositiveInfinity;

            return Xamarin.Essentials.Location.CalculateDistance(startingLocation, endingLocation, units);

        }

        /// <summary>
        /// If no fix is available, userLocation is null and the distance is infinite.
        /// </summary>
        public async Task<double> CalculateDistanceFromUserAsync(Xamarin.Essentials.Location location, Xamarin.Essentials.DistanceUnits units = Xamarin.Essentials.DistanceUnits.Kilometers)
        {
            Xamarin.Essentials.Location userLocation = await GetUserCurrentLocation();
            return CalculateDistance(userLocation, location, units);
        }

        /// <summary>
        /// Same as CalculateDistanceFromUserAsync but with the user's location as the ending point
        /// instead of the starting point; a missing fix still gives infinity.
        /// </summary>
        public async Task<double> CalculateDistanceToUserAsync(Xamarin.Essentials.Location location, Xamarin.Essentials.DistanceUnits units = Xamarin.Essentials.DistanceUnits.Kilometers)
        {
            return CalculateDistance(location, await GetUserCurrentLocation(), units);
        }

        /// <summary>
        /// Blocks the calling thread until GetUserCurrentLocation completes. That method catches
        /// its own errors, so Wait does not throw for location failures and the user location is
        /// null instead.
        /// </summary>
        public double CalculateDistanceFromUser(Xamarin.Essentials.Location location, Xamarin.Essentials.DistanceUnits units = Xamarin.Essentials.DistanceUnits.Kilometers)
        {
            Task<Xamarin.Essentials.Location> locationTask = Task.Run(() => GetUserCurrentLocation());
            locationTask.Wait();
            Xamarin.Essentials.Location userLocation = locationTask.Result;
            return CalculateDistance(userLocation, location, units);
        }

        /// <summary>
        /// As CalculateDistanceFromUser, the location is fetched through Task.Run, so its
        /// continuations do not need the thread that waits here.
        /// </summary>
        public double CalculateDistanceToUser(Xamarin.Essentials.Location location, Xamarin.Essentials.DistanceUnits units = Xamarin.Essentials.DistanceUnits.Kilometers)
        {
            return CalculateDistance(location, Task.Run(() => GetUserCurrentLocation()).Result, units);
        }

        /// <summary>
        /// Requests a fresh fix at default accuracy on every call, with no caching. An unsupported
        /// device, a denied permission and any other failure all return null and leave _location at
        /// its previous value.
        /// </summary>
        public async Task<Xamarin.Essentials.Location> GetUserCurrentLocation()
        {
            try
            {
                _location = await Xamarin.Essentials.Geolocation.GetLocationAsync(new Xamarin.Essentials.GeolocationRequest(Xamarin.Essentials.GeolocationAccuracy.Default));

                if (_location != null)
                {
                    Console.WriteLine($"Latitude: {_location.Latitude}, Longitude: {_location.Longitude}, Altitude: {_location.Altitude}");
                    return _location;
                }
            }
            catch (Xamarin.Essentials.FeatureNotSupportedException)
            {
                // Handle not supported on device exception
            }
            catch (Xamarin.Essentials.PermissionException)
            {
                // Handle permission exceptions
            }
            catch (Exception)
            {
                // Unable to get location
            }
            return null;
        }

        public async Task InitializeUserLocation()
        {
            // Unlike a direct GetUserCurrentLocation call, this also sets _location to null when
            // the fix fails.
            _location = await GetUserCurrentLocation();
        }

        public async Task<List<Xamarin.Essentials.Location>> GetLocationsForAddress(string address)
        {
            try
            {
                // An address of two characters or fewer, e.g. "ab", returns an empty list without
                // a geocoding call or an analytics event. A null address throws inside the try and
                // also ends as an empty list.
                if (address.Length > 2)
                {
                    var locations = await Xamarin.Essentials.Geocoding.GetLocationsAsync(address);

                    try {
                        _firebaseAnalyticsService.SendMapsAPIEvent("Geocoding", "GetLocationsForAddress", apiKey);
                        }
                    catch (Exception)
                    {

                    }
                    return locations.ToList();
                }
            }
            catch (Xamarin.Essentials.FeatureNotSupportedException)
            {
            }
            catch (Exception)
            {
            }
            // Every failure path and the short-address path end here, so callers always get a list
            // and never null.
            return new List<Xamarin.Essentials.Location>();
        }
    }
}
