/*
 * Holds the score given for one rating type, with the type's name.
 */
using System;

namespace BeltaFen.Core.Models
{
    public class Ratingscore
    {
        public Guid RatingTypeId { get; set; }

        public string Name { get; set; }

        public int Score { get; set; }
    }
}
