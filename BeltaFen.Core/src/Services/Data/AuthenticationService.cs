/*
 * Calls the account and authentication endpoints for registration, login, account confirmation,
 * confirmation-code resend, phone lookup and password reset or change, and reads or clears the
 * stored login state. Requests made before a session exists pass an empty session id to the
 * repository; password reset and update pass the stored one. No method here stores a session:
 * Authenticate only returns the response, and Logout only clears settings.
 */
using System;
using System.Threading.Tasks;

using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
	public class AuthenticationService : IAuthenticationService
	{
		const string BaseUrl = ApiConstants.BaseApiUrl;
		const string ApiPath = "/SyvoRio/api";

		private readonly IGenericRepository _genericRepository;
		private readonly ISettingsService _settingsService;

		public AuthenticationService(IGenericRepository genericRepository, ISettingsService settingsService)
		{
			_settingsService = settingsService;
			_genericRepository = genericRepository;
		}

		/// <summary>
		/// Builds a RegisterRequest with a new client-generated Id, the given language ("en" by
		/// default), and a Country with Code "US" when country is null.
		/// </summary>
		public async Task<RegisterResponse> Register(string name, string email, string password, string phone, Country country, string language="en")
		{
			var baseUrl = new UriBuilder(BaseUrl) {
                        Path = $"{ApiPath}/account/register",
                    };
		

			var request = new RegisterRequest {
				Id = Guid.NewGuid(),
				Email = email,
				Password = password,
				Name = name,
				Country = country ?? new Country() { Code = "US" },
				Phone = phone,
				Language = language
			};

			return await _genericRepository.PostAsync<RegisterRequest, RegisterResponse>(baseUrl.ToString(), request, "");
		}

		/// <summary>
		/// True only when both the stored user id and the stored session id are non-empty.
		/// SettingsService returns an empty string for a missing key, so a fresh install reads as
		/// signed out.
		/// </summary>
		public bool IsUserAuthenticated
		{
			get
			{
		        var userId = _settingsService.UserIdSetting;
				var sessionId = _settingsService.SessionIdSetting;

                return !String.IsNullOrEmpty(userId) && !String.IsNullOrEmpty(sessionId);
			}
		}

		public async Task<AuthenticationResponse> Authenticate(string userName, string password)
		{
			var baseUrl = new UriBuilder(BaseUrl) {
                        Path = $"{ApiPath}/auth/credentials",
                    };
        
			var request = new AuthenticationRequest {
				UserName = userName,
				Password = password,
				Provider = "credentials",
			};

			return await _genericRepository.PostAsync<AuthenticationRequest, AuthenticationResponse>(baseUrl.ToString(), request, "");
		}

		public async Task ConfirmAccount(string email, string code)
		{
			// The email and code go into the path as segments, followed by a fixed "true" segment;
			// the string result of the GET is discarded.
			var baseUrl = new UriBuilder(BaseUrl) {
				Path = $"{ApiPath}/account/confirm/{email}/{code}/{"true"}",
			};

			await _genericRepository.GetAsync<string>(baseUrl.ToString(), "");
		}

		public async Task ResendCode(string email, string countryCode, string phoneNumber)
		{
			// The email, country code and phone number are sent as path segments of a GET whose
			// boolean result is ignored.
			var baseUrl = new UriBuilder(BaseUrl) {
                        Path = $"{ApiPath}/account/GetConfirmationCode/{email}/{countryCode}/{phoneNumber}",
                    };

			var request = new ConfirmationCodeRequest();
			request.CountryCode = _settingsService.CountryCodeSetting;
			request.Email = email;
			request.PhoneNumber = phoneNumber;

			await _genericRepository.GetAsync<bool>(baseUrl.ToString(), "");
		}

		public async Task<AccountPhoneResponse> GetPhoneNumberForAccount(string email)
		{
			var baseUrl = new UriBuilder(BaseUrl) {
				Path = $"{ApiPath}/account/phone/{email}",
			};

			return await _genericRepository.GetAsync<AccountPhoneResponse>(baseUrl.ToString(), "");
		}

		public async Task<string> ResetPassword(string email)
		{
			var baseUrl = new UriBuilder(BaseUrl) {
                    Path = $"{ApiPath}/account/resetpassword/{email}",
            };

			// Sends an empty object as the POST body; the email in the path selects the account.
			return await _genericRepository.PostAsync<object, string>(baseUrl.ToString(), new object(), _settingsService.SessionIdSetting);
		}

		public async Task<string> UpdatePassword(UpdatePasswordRequest updatePasswordRequest)
		{
			var baseUrl = new UriBuilder(BaseUrl) {
                        Path = $"{ApiPath}/accounts/{updatePasswordRequest.AccountId.ToString()}/updatePassword",
            };
		    

			return await _genericRepository.PostAsync<UpdatePasswordRequest, string>(baseUrl.ToString(), updatePasswordRequest, _settingsService.SessionIdSetting);
		}

		/// <summary>
		/// Clears the user id, user name and session id, after which IsUserAuthenticated returns
		/// false.
		/// </summary>
		public async Task Logout()
		{
			_settingsService.UserIdSetting = null;
			_settingsService.UserNameSetting = null;
			_settingsService.SessionIdSetting = null;
		}
	}
}
