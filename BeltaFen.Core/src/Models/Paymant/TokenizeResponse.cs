/*
 * Card tokenizing reply: the token, card type, last four and message are strings, and responseCode
 * is an int.
 */
namespace BeltaFen.Core.Models.Paymant
{
    public class TokenizeResponse
    {
        public string cardOnFileToken { get; set; }

        public string cardType { get; set; }

        public string lastFour { get; set; }

        public string responseMessage { get; set; }

        public int responseCode { get; set; }
    }
}
