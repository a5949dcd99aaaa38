namespace BeltaFen.Core.Models
{
    /// <summary>
    /// A place with its own booking screen (an airport), with the order being prepared there.
    /// </summary>
    public class PointOfInterest
    {
        public CreateOrderRequest Order { get; set; }

        public string LocationBasedBookingCode { get; set; }

        public string FullAddress { get; set; }
    }
}
