/*
 * Holds the confirmation code as a validatable field and the email given on navigation;
 * InitializeAsync must run before either command so the email is set. Confirm validates the code,
 * calls the authentication service, reports success and returns to login. Resend sends a new code
 * to the phone stored in settings or, failing that, to the phone on the account. Both commands
 * turn ResponseStatusException (the server refused) and HttpRequestExceptionEx (no connection)
 * into dialogs.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.Validations;
using BeltaFen.Core.ViewModels.Base;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    /// <summary>
    /// Confirms a new account with the code sent by SMS, then returns to login. The navigation
    /// parameter is the account's email.
    /// </summary>
    public class ConfirmViewModel : ViewModelBase
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly ISettingsService _settingsService;
        private ValidatableObject<string> _code;
        private string _email;

        public ConfirmViewModel(IConnectionService connectionService,
            INavigationService navigationService,
            IDialogService dialogService,
            IAuthenticationService authenticationService,
            ISettingsService settingsService)
            : base(connectionService, navigationService, dialogService)
        {
            _authenticationService = authenticationService;
            _settingsService = settingsService;
            _code = new ValidatableObject<string>();
            // The code's only rule is that it is not null, empty or whitespace.
            _code.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A confirmation code is required." });
        }

        /// <summary>
        /// Each read of these command properties builds a new Command instance.
        /// </summary>
        public ICommand ConfirmCommand => new Command(OnConfirm);

        public ICommand ResendCommand => new Command(OnResend);

        /// <summary>
        /// Runs the same validation as confirm but discards the result, so the field's error state
        /// updates without any service call.
        /// </summary>
        public ICommand ValidateCodeCommand => new Command(() => ValidateCode());

        public ValidatableObject<string> Code
        {
            get => _code;
            set
            {
                _code = value;
                OnPropertyChanged(nameof(Code));
            }
        }

        public override Task InitializeAsync(object data)
        {
            // The email is null when the navigation parameter is not a string.
            _email = data as string;
            return base.InitializeAsync(data);
        }

        private async void OnConfirm()
        {
            // An invalid code stops here, before the busy state is set or any service is called.
            if (!ValidateCode())
            {
                return;
            }

            IsBusy = true;
            try
            {
                await _authenticationService.ConfirmAccount(_email, Code.Value);
                await DialogService.ShowDialog("Your account is confirmed. You can now log in.", "Account confirmed", "OK");
                // The email is passed on as the parameter so the login page receives it.
                await NavigationService.NavigateToAsync<LoginViewModel>(_email);
            }
            catch (ResponseStatusException)
            {
                await DialogService.ShowDialog("This confirmation code is not valid. Please check the code and try again.", "Error confirming your account", "OK");
            }
            catch (HttpRequestExceptionEx)
            {
                await DialogService.ShowDialog("Sorry it looks like there is a problem connecting to our service. Please try again later.", "Connection Error.", "OK");
            }
            finally
            {
                // IsBusy is cleared here, in finally, so it is reset after a success and after
                // both handled errors.
                IsBusy = false;
            }
        }

        private async void OnResend()
        {
            try
            {
                var countryCode = _settingsService.CountryCodeSetting;
                var phoneNumber = _settingsService.PhoneNumberSetting;
                // A phone that did not register the account has no stored number, so the
                // account's own is used.
                if (string.IsNullOrEmpty(countryCode) || string.IsNullOrEmpty(phoneNumber))
                {
                    // This lookup runs inside the same try, so a failed lookup gives the same
                    // dialogs as a failed resend.
                    var accountPhone = await _authenticationService.GetPhoneNumberForAccount(_email);
                    countryCode = accountPhone.CountryCode;
                    phoneNumber = accountPhone.PhoneNumber;
                }

                await _authenticationService.ResendCode(_email, countryCode, phoneNumber);
                await DialogService.ShowDialog("A new confirmation code has been sent to your phone.", "Code sent", "OK");
            }
            catch (ResponseStatusException)
            {
                await DialogService.ShowDialog("Sorry, a new code could not be sent. Please try again later.", "Error sending the code", "OK");
            }
            catch (HttpRequestExceptionEx)
            {
                await DialogService.ShowDialog("Sorry it looks like there is a problem connecting to our service. Please try again later.", "Connection Error.", "OK");
            }
        }

        private bool ValidateCode()
        {
            return _code.Validate();
        }
    }
}
