/*
 * Holds one rating type's id and name.
 */
using System;

namespace BeltaFen.Core.Models
{
    public class RatingTypesResponse
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
