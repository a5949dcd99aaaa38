/*
 * Holds a route result: nullable distance, price and duration, their display strings, and a
 * validation result.
 */
namespace BeltaFen.Core.Models
{
    public class DirectionInfo
    {
        /// <summary>
        /// Metres.
        /// </summary>
        public int? Distance { get; set; }

        public string FormattedDistance { get; set; }

        public double? Price { get; set; }

        public string FormattedPrice { get; set; }

        public int? TripDurationInSeconds { get; set; }

        public OrderValidationResult ValidationResult { get; set; }
    }
}
