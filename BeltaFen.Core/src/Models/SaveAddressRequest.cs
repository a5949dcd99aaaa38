/*
 * Pairs an Address with the Guid it is saved under.
 */
using System;

namespace BeltaFen.Core.Models
{
    public class SaveAddressRequest
    {
        public Guid Id { get; set; }

        public Address Address { get; set; }
    }
}
