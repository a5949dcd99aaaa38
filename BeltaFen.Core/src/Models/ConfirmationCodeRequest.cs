/*
 * Holds an email address and a phone number with its country code.
 */
namespace BeltaFen.Core.Models
{
    public class ConfirmationCodeRequest
    {
        public string Email { get; set; }

        public string CountryCode { get; set; }

        public string PhoneNumber { get; set; }
    }
}
