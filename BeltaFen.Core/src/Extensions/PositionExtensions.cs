/*
 * Converts Essentials locations to Maps positions and measures the straight-line ground distance
 * between two positions.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms.Maps;

namespace BeltaFen.Core.Extensions
{
    public static class PositionExtensions
    {
        /// <summary>
        /// The radius sets the result's unit, so the distance comes out in metres.
        /// </summary>
        const double EarthRadiusInMetres = 6371000;

        public static Position ToPostion(this Location location)
        {
            return new Position(location.Latitude, location.Longitude);
        }

        /// <summary>
        /// Great-circle distance in metres (haversine, mean earth radius).
        /// </summary>
        public static double DistanceTo(this Position from, Position to)
        {
            var dLatitude = ToRadians(to.Latitude - from.Latitude);
            var dLongitude = ToRadians(to.Longitude - from.Longitude);
            // Worked example from (0,0) to (0,1): dLongitude is about 0.017453 rad, a is about
            // 7.615e-5, and the result is about 111,195 m.
            var a = Math.Sin(dLatitude / 2) * Math.Sin(dLatitude / 2)
                + Math.Cos(ToRadians(from.Latitude)) * Math.Cos(ToRadians(to.Latitude)) * Math.Sin(dLongitude / 2) * Math.Sin(dLongitude / 2);
            return EarthRadiusInMetres * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}
