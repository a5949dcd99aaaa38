/*
 * Declares account sign-up, sign-in, confirmation, code resending, password reset and change, and
 * sign-out, plus a synchronous IsUserAuthenticated check. Register takes an optional language that
 * defaults to "en".
 */
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IAuthenticationService
    {
        Task<RegisterResponse> Register(string name, string email, string password, string phone, Country country, string language = "en");
        bool IsUserAuthenticated { get; }
        Task<AuthenticationResponse> Authenticate(string userName, string password);
        Task ConfirmAccount(string email, string code);
        Task ResendCode(string email, string countryCode, string phoneNumber);
        Task<AccountPhoneResponse> GetPhoneNumberForAccount(string email);
        Task<string> ResetPassword(string email);
        Task<string> UpdatePassword(UpdatePasswordRequest updatePasswordRequest);
        Task Logout();
    }
}
