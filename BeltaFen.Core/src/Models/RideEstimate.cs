/*
 * Price is nullable, so a missing price differs from zero.
 */
namespace BeltaFen.Core.Models
{
    public class RideEstimate
    {
        public double? Price { get; set; }

        public double Distance { get; set; }
    }
}
