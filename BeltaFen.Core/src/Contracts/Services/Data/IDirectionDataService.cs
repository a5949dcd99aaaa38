using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    /// <summary>
    /// Road directions from the platform's maps provider.
    /// </summary>
    public interface IDirectionDataService
    {
        Task<GeoDirection> GetDirectionsAsync(double originLatitude, double originLongitude, double destinationLatitude, double destinationLongitude);

        /// <summary>
        /// The maps API key the directions are fetched with, reported with analytics events.
        /// </summary>
        string GetApiKey();
    }
}
