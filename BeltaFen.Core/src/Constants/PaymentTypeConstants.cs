/*
 * Maps payment type names and numeric codes to display text, with one code table in present tense
 * and one in past tense.
 */
using System.Collections.Generic;

namespace BeltaFen.Core.Constants
{
	public static class PaymentTypeConstants
	{
        public static Dictionary<string, string> DisplayValues = new Dictionary<string, string>()
        {
            { "PaymentInCar", "Pay in car" },
            { "ChargeAccount", "Charge account" },
            { "CardOnFile", "Card on file"}
        };

        /// <summary>
        /// Codes 6 and 7 reuse the text of 1 and 3; codes 4 and 5 are absent, so LookUpValues[4]
        /// throws KeyNotFoundException while TryGetValue returns false.
        /// </summary>
        public static Dictionary<int, string> LookUpValues = new Dictionary<int, string>()
        {
            { 1, "Pay in car" },
            { 2, "Charge account" },
            { 3, "Card on file" },
            { 6, "Pay in car" },
            { 7, "Card on file" }
        };

        public static Dictionary<int, string> LookUpPastValues = new Dictionary<int, string>()
        {
            { 1, "Paid in car" },
            { 2, "Charged to account" },
            { 3, "Card on file used" },
            { 6, "Paid in car" },
            { 7, "Card on file used" }
        };
    }
}
