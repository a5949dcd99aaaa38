// Stand-in for Xamarin.Forms.Maps: the map view and its geometry. Nothing draws the map here; the
// stand-in map shows at once the region it is moved to, so VisibleRegion follows MoveToRegion (and
// raises PropertyChanged as a map does when its camera has moved).
using System;

namespace Xamarin.Forms.Maps
{
	public struct Position
	{
		/// <summary>Latitude is clamped to [-90, 90]; longitude is wrapped into [-180, 180].</summary>
		public Position(double latitude, double longitude)
		{
			Latitude = Math.Min(Math.Max(latitude, -90.0), 90.0);
			Longitude = longitude >= -180.0 && longitude <= 180.0
				? longitude
				: ((longitude + 180.0) % 360.0 + 360.0) % 360.0 - 180.0;
		}

		public double Latitude { get; }

		public double Longitude { get; }
	}

	public class MapSpan
	{
		const double MinimumDegrees = 1e-6;

		/// <summary>A region of the given height and width in degrees around its centre; a span covers at most the whole globe.</summary>
		public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
		{
			Center = center;
			LatitudeDegrees = Math.Min(Math.Max(latitudeDegrees, MinimumDegrees), 180.0);
			LongitudeDegrees = Math.Min(Math.Max(longitudeDegrees, MinimumDegrees), 360.0);
		}

		public Position Center { get; }

		public double LatitudeDegrees { get; }

		public double LongitudeDegrees { get; }
	}

	/// <summary>A map pin. The app keeps pins of its own (CustomMap.CustomPins) and only names this type.</summary>
	public class Pin
	{
	}

	public class Map : View
	{
		public static readonly BindableProperty IsShowingUserProperty = BindableProperty.Create(nameof(IsShowingUser), typeof(bool), typeof(Map), false);

		MapSpan _visibleRegion;

		public bool IsShowingUser
		{
			get => (bool)GetValue(IsShowingUserProperty);
			set => SetValue(IsShowingUserProperty, value);
		}

		/// <summary>The region the map shows; null until the map is first moved.</summary>
		public MapSpan VisibleRegion
		{
			get => _visibleRegion;
			private set
			{
				_visibleRegion = value;
				OnPropertyChanged();
			}
		}

		public void MoveToRegion(MapSpan mapSpan)
		{
			VisibleRegion = mapSpan ?? throw new ArgumentNullException(nameof(mapSpan));
		}
	}
}
