/*
 * Uses the Xamarin.Essentials Location and Placemark types to measure distances between positions
 * or from the user. It also turns coordinates into placemarks and addresses into locations, and
 * reads the user's current or last known location.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BeltaFen.Core.Contracts.Services.General
{
    /// <summary>
    /// Describes an object providing functions allowing to measure distances between GPS positions and retrieve info about GPS positions in use.
    /// </summary>
    public interface ILocationService
    {
        /// <summary>
        /// Each distance method uses kilometres unless another DistanceUnits value is passed.
        /// </summary>
        double CalculateDistance(Location startingLocation, Location endingLocation, DistanceUnits units = DistanceUnits.Kilometers);
        double CalculateDistanceFromUser(Location location, DistanceUnits units = DistanceUnits.Kilometers);
        double CalculateDistanceToUser(Location location, DistanceUnits units = DistanceUnits.Kilometers);
        Task<double> CalculateDistanceFromUserAsync(Location location, DistanceUnits units = DistanceUnits.Kilometers);
        Task<double> CalculateDistanceToUserAsync(Location location, DistanceUnits units = DistanceUnits.Kilometers);
        Task<Placemark> GetPlacemarkForCoordinates(double latitude, double longitude);
        /// <summary>
        /// Returns a list of placemarks for the coordinate, where the method above returns a single
        /// one.
        /// </summary>
        Task<List<Placemark>> GetPlacemarksForCoordinates(double latitude, double longitude);
        Task<Placemark> GetPlacemarkForUsersCurrentLocation();
        Task<Location> GetUserCurrentLocation();
        Task InitializeUserLocation();
        Task<Location> LastUserLocation();
        Task<List<Location>> GetLocationsForAddress(string address);
    }
}
