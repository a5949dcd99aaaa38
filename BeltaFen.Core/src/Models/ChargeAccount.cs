/*
 * Holds the questions attached to a charge account.
 */
using System.Collections.Generic;

namespace BeltaFen.Core.Models
{
    public class ChargeAccount
    {
        public List<AccountQuestion> Questions { get; set; }
    }
}
