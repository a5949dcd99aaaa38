/*
 * Links an account Guid to the Guid of its work address.
 */
using System;

namespace BeltaFen.Core.Models
{
    public class UpdateAccountWorkAddressRequest
    {
        public Guid AccountId { get; set; }
        public Guid AccountWorkAddressId { get; set; }
    }
}
