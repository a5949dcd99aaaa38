/*
 * Holds ride payment choices: whether to use a card, which card, and a tip as an amount or a
 * percent.
 */
using System;

namespace BeltaFen.Core.Models
{
    public class PaymentSettings
    {
        public bool PayWithCreditCard { get; set; }

        public Guid CreditCardId { get; set; }

        public int TipAmount { get; set; }

        public double? TipPercent { get; set; }
    }
}
