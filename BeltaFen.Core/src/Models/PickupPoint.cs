/*
 * Holds a pickup point's name, additional fee text and booking code.
 */
namespace BeltaFen.Core.Models
{
    public class PickupPoint
    {
        public string Name { get; set; }

        public string AdditionalFee { get; set; }

        public string LocationBasedBookingCode { get; set; }
    }
}
