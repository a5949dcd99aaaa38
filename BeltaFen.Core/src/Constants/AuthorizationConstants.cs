/*
 * Error code strings, each identical to its constant name, misspellings such as
 * InvalideUsernameOrPasswword included, so a compared value must match that exact text and case.
 */
namespace BeltaFen.Core.Constants
{
    public class AuthorizationConstants
    {
        public const string NetworkError = "NetworkError";
        public const string InvalidServiceUrl = "InvalidServiceUrl";
        public const string InvalideUsernameOrPasswword = "InvalideUsernameOrPasswword";
        public const string AccountNotActivated = "AccountNotActivated";
        public const string AccountDisabled = "AccountDisabled";
        public const string FacebookEmailAlreadyUsed = "FacebookEmailAlreadyUsed";
        public const string InvalidLoginMessage = "InvalidLoginMessage";
    }
}
