using System;

namespace BeltaFen.Core.Models
{
    public class OrderStatusDetail
    {
        public Guid OrderId { get; set; }

        public string DisplayOrderId { get; set; }

        public int? IBSOrderId { get; set; }

        /// <summary>
        /// Dispatch status, e.g. "wosWAITING", "wosASSIGNED", "wosARRIVED", "wosLOADED", "wosDONE",
        /// "wosSCHED".
        /// </summary>
        public string IBSStatusId { get; set; }

        public string IBSStatusDescription { get; set; }

        public DateTime PickupDate { get; set; }

        public string VehicleNumber { get; set; }

        public double? VehicleLatitude { get; set; }

        public double? VehicleLongitude { get; set; }

        public DriverInfos DriverInfos { get; set; }

        public bool FareAvailable { get; set; }

        /// <summary>
        /// UTC time until which the rider may unpair.
        /// </summary>
        public DateTime? UnpairingTimeOut { get; set; }
    }
}
