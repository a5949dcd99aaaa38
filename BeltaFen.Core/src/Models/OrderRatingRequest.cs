/*
 * Holds an order id, a note and one score per rating type.
 */
using System;

namespace BeltaFen.Core.Models
{
    public class OrderRatingRequest
    {
        public Guid OrderId { get; set; }

        public string Note { get; set; }

        public Ratingscore[] RatingScores { get; set; }
    }
}
