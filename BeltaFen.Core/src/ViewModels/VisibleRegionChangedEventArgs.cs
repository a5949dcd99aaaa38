/*
 * Event payload holding a list of Xamarin.Essentials locations plus two separate
 * latitude/longitude pairs, numbered 1 and 2.
 */
using System.Collections.Generic;
using Xamarin.Essentials;
namespace BeltaFen.Core.ViewModels
{
    public class VisibleRegionChangedEventArgs
    {
        public IList<Xamarin.Essentials.Location> Locations { get; set; }

        public double Latitude1 { get; set; }

        public double Longitude1 { get; set; }

        public double Latitude2 { get; set; }

        public double Longitude2 { get; set; }
    }
}
