/*
 * Reports a sign-in outcome with separate flags for authentication, activation and bad
 * credentials, plus a session id and a user name.
 */
namespace BeltaFen.Core.Models
{
    public class AuthenticationResponse
    {
        public bool IsAuthenticated { get; set; }

        public bool IsAccountActivated { get; set; }

        public bool InvalidUserNamePassword { get; set; }

        public string sessionId { get; set; }

        public string userName { get; set; }
    }
}
