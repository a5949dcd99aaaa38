/*
 * Asks the directions service for a route between two coordinates and returns only its total
 * travel time.
 */
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;
using BeltaFen.Core.Models.Google;
using BeltaFen.Core.Repository;

namespace BeltaFen.Start.Platform
{
	/// <summary>
	/// The Android head's directions: the maps provider's directions API, read with the app's own
	/// Google models.
	/// </summary>
	public class DirectionDataService : IDirectionDataService
	{
		const string ApiKey = "YOUR_GOOGLE_MAPS_API_KEY";
		const string Url = "https://maps.googleapis.com/maps/api/directions/json?origin={0},{1}&destination={2},{3}&key={4}";

		readonly GenericRepository _repository = new GenericRepository();

		public string GetApiKey() => ApiKey;

		public async Task<GeoDirection> GetDirectionsAsync(double originLatitude, double originLongitude, double destinationLatitude, double destinationLongitude)
		{
			// InvariantCulture keeps "." as the decimal separator, so 48.85 is never written as
			// 48,85, which would corrupt the query string.
			var url = string.Format(CultureInfo.InvariantCulture, Url, originLatitude, originLongitude, destinationLatitude, destinationLongitude, ApiKey);
			var response = await _repository.GetAsync<DirectionResponse>(url);
			// A null response also returns null, because null?.Status is null and not OK.
			if (response?.Status != ResultStatus.OK)
				return null;

			var legs = response.Routes.First().Legs;
			// Only the first route is used, and the durations of its legs are added together. For
			// example, legs of 300 and 420 seconds give 720.
			return new GeoDirection { Duration = legs.Sum(l => l.Duration.Value) };
		}
	}
}
