// Stand-in for Xamarin.Essentials Location, Placemark, Geolocation and Geocoding. The phone's
// position comes from BELTAFEN_LOCATION ("lat,lng"; unset: no position known). Geocoding asks the
// Server stand-in at BELTAFEN_SERVER (its /geocoding endpoints, over the same place list it
// serves); with BELTAFEN_SERVER unset, geocoding finds nothing. Distances are great-circle
// (haversine) distances on a sphere of the Earth's mean radius.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
	public enum DistanceUnits
	{
		Kilometers,
		Miles
	}

	public class Location
	{
		const double EarthRadiusKilometers = 6371.0;
		const double KilometersPerMile = 1.609344;

		public Location()
		{
		}

		public Location(double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		public double Latitude { get; set; }

		public double Longitude { get; set; }

		public double? Altitude { get; set; }

		public static double CalculateDistance(Location locationStart, Location locationEnd, DistanceUnits units) =>
			CalculateDistance(locationStart.Latitude, locationStart.Longitude, locationEnd.Latitude, locationEnd.Longitude, units);

		public static double CalculateDistance(double latitudeStart, double longitudeStart, double latitudeEnd, double longitudeEnd, DistanceUnits units)
		{
			var dLat = Radians(latitudeEnd - latitudeStart);
			var dLon = Radians(longitudeEnd - longitudeStart);
			var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
				+ Math.Cos(Radians(latitudeStart)) * Math.Cos(Radians(latitudeEnd)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
			var kilometers = EarthRadiusKilometers * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
			return units == DistanceUnits.Miles ? kilometers / KilometersPerMile : kilometers;
		}

		static double Radians(double degrees) => degrees * Math.PI / 180.0;
	}

	public class Placemark
	{
		public Location Location { get; set; }

		public string CountryCode { get; set; }

		public string CountryName { get; set; }

		public string FeatureName { get; set; }

		public string PostalCode { get; set; }

		public string SubLocality { get; set; }

		public string Thoroughfare { get; set; }

		public string SubThoroughfare { get; set; }

		public string Locality { get; set; }

		public string AdminArea { get; set; }

		public string SubAdminArea { get; set; }
	}

	public enum GeolocationAccuracy
	{
		/// <summary>
		/// Only Default exists in this stub, while Xamarin.Essentials also defines Lowest, Low,
		/// Medium, High and Best.
		/// </summary>
		Default
	}

	public class GeolocationRequest
	{
		public GeolocationRequest(GeolocationAccuracy accuracy)
		{
			DesiredAccuracy = accuracy;
		}

		public GeolocationAccuracy DesiredAccuracy { get; set; }
	}

	public static class Geolocation
	{
		/// <summary>Where the phone is (BELTAFEN_LOCATION), or null when no position is known.</summary>
		public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Current());

		/// <summary>
		/// The request and its accuracy are ignored here, so this gives the same BELTAFEN_LOCATION
		/// value as GetLastKnownLocationAsync, unlike Xamarin.Essentials, which asks the device for
		/// a fresh position at that accuracy.
		/// </summary>
		public static Task<Location> GetLocationAsync(GeolocationRequest request) => Task.FromResult(Current());

		static Location Current()
		{
			var setting = Environment.GetEnvironmentVariable("BELTAFEN_LOCATION");
			if (string.IsNullOrWhiteSpace(setting))
				return null;
			var parts = setting.Split(',');
			if (parts.Length != 2)
				throw new FormatException($"BELTAFEN_LOCATION must be \"lat,lng\", not \"{setting}\".");
			return new Location(
				double.Parse(parts[0].Trim(), CultureInfo.InvariantCulture),
				double.Parse(parts[1].Trim(), CultureInfo.InvariantCulture));
		}
	}

	public static class Geocoding
	{
		static readonly HttpClient _client = new HttpClient();

		/// <summary>Places near the point, nearest first.</summary>
		public static async Task<IEnumerable<Placemark>> GetPlacemarksAsync(double latitude, double longitude)
		{
			var found = await Query<List<PlaceData>>(
				"/geocoding/placemarks?latitude=" + latitude.ToString("R", CultureInfo.InvariantCulture)
				+ "&longitude=" + longitude.ToString("R", CultureInfo.InvariantCulture));
			return (found ?? new List<PlaceData>()).Select(p => new Placemark
			{
				Location = new Location(p.Latitude, p.Longitude),
				FeatureName = p.FeatureName,
				SubThoroughfare = p.SubThoroughfare,
				Thoroughfare = p.Thoroughfare,
				SubLocality = p.SubLocality,
				Locality = p.Locality,
				SubAdminArea = p.SubAdminArea,
				AdminArea = p.AdminArea,
				PostalCode = p.PostalCode,
				CountryCode = p.CountryCode,
				CountryName = p.CountryName
			}).ToList();
		}

		/// <summary>Positions of the places whose name or address contains the text.</summary>
		public static async Task<IEnumerable<Location>> GetLocationsAsync(string address)
		{
			if (address == null)
				throw new ArgumentNullException(nameof(address));
			var found = await Query<List<PlaceData>>("/geocoding/locations?address=" + Uri.EscapeDataString(address));
			return (found ?? new List<PlaceData>()).Select(p => new Location(p.Latitude, p.Longitude)).ToList();
		}

		static async Task<T> Query<T>(string pathAndQuery) where T : class
		{
			var server = Environment.GetEnvironmentVariable("BELTAFEN_SERVER");
			if (string.IsNullOrWhiteSpace(server))
				return null;
			var json = await _client.GetStringAsync(server.TrimEnd('/') + pathAndQuery).ConfigureAwait(false);
			return JsonConvert.DeserializeObject<T>(json);
		}

		class PlaceData
		{
			public string FeatureName { get; set; }
			public string SubThoroughfare { get; set; }
			public string Thoroughfare { get; set; }
			public string SubLocality { get; set; }
			public string Locality { get; set; }
			public string SubAdminArea { get; set; }
			public string AdminArea { get; set; }
			public string PostalCode { get; set; }
			public string CountryCode { get; set; }
			public string CountryName { get; set; }
			public double Latitude { get; set; }
			public double Longitude { get; set; }
		}
	}
}
