/*
 * Carries an account's phone number and its country code as separate strings.
 */
namespace BeltaFen.Core.Models
{
    public class AccountPhoneResponse
    {
        public string CountryCode { get; set; }

        public string PhoneNumber { get; set; }
    }
}
