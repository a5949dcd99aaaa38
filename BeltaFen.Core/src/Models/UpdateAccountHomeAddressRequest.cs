/*
 * Links an account Guid to the Guid of its home address.
 */
using System;

namespace BeltaFen.Core.Models
{
    public class UpdateAccountHomeAddressRequest
    {
        public Guid AccountId { get; set; }

        public Guid AccountHomeAddressId { get; set; }
    }
}
