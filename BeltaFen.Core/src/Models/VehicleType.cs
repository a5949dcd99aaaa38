/*
 * Vehicle type record pairing values with display text: Distance, Estimate and
 * VehicleTypeSurcharge are nullable, so an absent value differs from zero, while DurationText,
 * DistanceText, EstimateText and SurchargeText hold preformatted strings that nothing here keeps
 * in step with the numbers.
 */
using System;
using Xamarin.Forms;

namespace BeltaFen.Core.Models
{
    public class VehicleType
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string LogoName { get; set; }

        public int ReferenceDataVehicleId { get; set; }

        public int MaxNumberPassengers { get; set; }

        public string VehicleTags { get; set; }

        public double? VehicleTypeSurcharge { get; set; }

        public bool IsWheelchairAccessible { get; set; }

        public DateTime CreatedDate { get; set; }

        public int? ReferenceNetworkVehicleTypeId { get; set; }

        public string DurationText { get; set; }

        public string DistanceText { get; set; }

        public double? Distance { get; set; }

        public string EstimateText { get; set; }

        public double? Estimate { get; set; }

        public string SurchargeText { get; set; }

        public string VehicleDistance { get; set; }

        /// <summary>
        /// Starts true, so a new instance counts as loading until a caller sets it to false.
        /// </summary>
        public bool IsLoading { get; set; } = true;
    }
}
