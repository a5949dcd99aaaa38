using BeltaFen.Core.Extensions;
using Xamarin.Forms.Maps;
using Xunit;

namespace BeltaFen.Tests
{
	public class DistanceToTests
	{
		// Great-circle distances in metres, on a sphere of the earth's mean radius.
		[Theory]
		[InlineData(0.0, 0.0, 1.0, 0.0, 111195)]              // one degree along a meridian
		[InlineData(48.8566, 2.3522, 51.5074, -0.1278, 343556)] // Paris to London
		[InlineData(45.5017, -73.5673, 45.5017, -73.5673, 0)]   // the same point
		public void DistanceToGivesMetresBetweenTwoPositions(double fromLatitude, double fromLongitude, double toLatitude, double toLongitude, double metres)
		{
			var from = new Position(fromLatitude, fromLongitude);
			var to = new Position(toLatitude, toLongitude);

			Assert.InRange(from.DistanceTo(to), metres - 200, metres + 200);
			Assert.Equal(from.DistanceTo(to), to.DistanceTo(from), 6);
		}
	}
}
