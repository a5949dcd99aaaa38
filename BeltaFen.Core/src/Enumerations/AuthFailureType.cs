/*
 * Lists the reasons an authentication attempt can fail, from network errors to the state of the
 * account.
 */
namespace BeltaFen.Core.Enumerations
{
    public enum AuthFailureType
    {
        NetworkError,
        InvalidServiceUrl,
        InvalideUsernameOrPasswword,
        AccountNotActivated,
        AccountDisabled,
        FacebookEmailAlreadyUsed
    }
}
