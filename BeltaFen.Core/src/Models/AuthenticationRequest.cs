/*
 * Holds a user name, password and provider for sign-in.
 */
namespace BeltaFen.Core.Models
{
    public class AuthenticationRequest
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public string Provider { get; set; }
    }
}
