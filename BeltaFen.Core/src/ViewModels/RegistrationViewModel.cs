/*
 * Drives the sign-up form: each input field is a validatable wrapper whose rules are attached once
 * in the constructor, and per-field commands let the view check a single field. Registering
 * validates every field, sends the account to the authentication service with a fixed country code
 * and language, and on success stores the email, country and phone in settings, records a sign-up
 * event and moves to SMS confirmation or to login depending on a system setting. Server rejections
 * are mapped from their error code to a localized message shown in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Newtonsoft.Json;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.LocalIzation;
using BeltaFen.Core.Models;
using BeltaFen.Core.Validations;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Views;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    public class RegistrationViewModel : ViewModelBase
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly ISettingsService _settingsService;
        private readonly ISystemSettingsDataService _systemSettingsDataService;
        /// <summary>
        /// Fetched from the dependency service only after a successful registration, not in the
        /// constructor.
        /// </summary>
        private IEventTracker _eventTracker;
        private ValidatableObject<string> _name;
        private string _firstName;
        private string _lastName;
        private ValidatableObject<string> _password;
        private ValidatableObject<string> _confirmPassword;
        private ValidatableObject<string> _email;
        private ValidatableObject<string> _phone;
        /// <summary>
        /// Set to true at the start of each registration attempt and to false only when field
        /// validation fails, so the view can show its error state.
        /// </summary>
        private bool _isValid;

        public RegistrationViewModel(IConnectionService connectionService,
            INavigationService navigationService,
            IDialogService dialogService, 
            ISystemSettingsDataService systemSettingsDataService,
            IAuthenticationService authenticationService,
            ISettingsService settingsService)
            : base(connectionService, navigationService, dialogService)
        {
            _authenticationService = authenticationService;
            _settingsService = settingsService;
            _systemSettingsDataService = systemSettingsDataService;
            _name = new ValidatableObject<string>();
            _password = new ValidatableObject<string>();
            _email = new ValidatableObject<string>();
            _phone = new ValidatableObject<string>();
            _confirmPassword = new ValidatableObject<string>();

            // Must run after the wrappers above are created, since it adds rules to these exact
            // instances; a wrapper assigned later through a property setter carries only the rules
            // it was given.
            AddValidations();
        }

        #region Prop

        /// <summary>
        /// Each command runs one field check and discards its result, so the view can show that
        /// field's errors on their own.
        /// </summary>
        public ICommand ValidateNameCommand => new Command(() => ValidateName());

        public ICommand ValidateEmailCommand => new Command(() => ValidatEmail());

        public ICommand ValidatePhoneCommand => new Command(() => ValidatePhone());

        public ICommand ValidatePasswordCommand => new Command(() => ValidatePassword());

        public ICommand ValidateConfirmPasswordCommand => new Command(() => ValidateConfirmPassword());
        
        public ICommand RegisterCommand => new Command(OnRegister);

        public ICommand BackCommand => new Command(OnBack);

        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                _isValid = value;
                OnPropertyChanged(nameof(IsValid));
            }
        }
        
        public ValidatableObject<string> Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                OnPropertyChanged(nameof(FirstName));
            }
        }

        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                OnPropertyChanged(nameof(LastName));
            }
        }

        public ValidatableObject<string> Email
        {
            get { return _email; }
            set
            {
                _email = value;
                OnPropertyChanged(nameof(Email));
            }
        }
        
        public ValidatableObject<string> Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }
        
        public ValidatableObject<string> ConfirmPassword
        {
            get { return _confirmPassword; }
            set
            {
                _confirmPassword = value;
                OnPropertyChanged(nameof(ConfirmPassword));
            }
        }

        public ValidatableObject<string> Phone
        {
            get { return _phone; }
            set
            {
                _phone = value;
                OnPropertyChanged(nameof(Phone));
            }
        }

        #endregion

        #region Commands
        
        private async void OnBack()
        {
            await NavigationService.NavigateToAsync<LoginViewModel>();
        }

        private async void OnRegister()
        {
            // The loading page is set up and shown before validation, so it appears even when
            // validation fails; the final lines of the method hide it again on every path that
            // does not throw.
            DependencyService.Get<ILoadingPageService>().InitLoadingPage(new PleaseWaitPage());
            DependencyService.Get<ILoadingPageService>().ShowLoadingPage();
            this.IsBusy = true;
            this.IsValid = true;

            // Both checks are computed before being combined, so the confirm-password message is
            // produced even when other fields already failed.
            var fieldsValid = Validate();
            var confirmMatches = ValidateConfirmPassword();

            if (fieldsValid && confirmMatches)
            {
                // Without a connection nothing is sent and no message is shown; control goes
                // straight to clearing the busy state.
                if (ConnectionService.IsConnected)
                {
                    try
                    {
                        // The country is always sent as "US" and the language as "en", whatever
                        // the device culture is.
                        var response = await _authenticationService.Register(this._name.Value, this._email.Value, this._password.Value, this._phone.Value, new Country { Code = "US" }, "en");

                        if (response.IsRegistered)
                        {
                            DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                            // The email becomes the stored user id, and the stored country code
                            // matches the one sent to the service.
                            _settingsService.UserIdSetting = this._email.Value;
                            _settingsService.CountryCodeSetting = "US";
                            _settingsService.PhoneNumberSetting = this._phone.Value;

                            _eventTracker = DependencyService.Get<IEventTracker>();
                            
                            Dictionary<string, string> eventList = new Dictionary<string, string>
                            {
                                {"full_name", this._name.Value},
                                {"phone_number", this._phone.Value},
                                {"email", this._email.Value },

                            };

                            _eventTracker.SendEvent("sign_up", eventList);
                            // When the SMSConfirmationEnabled system setting is true the user goes
                            // on to code confirmation; otherwise they are told to check their
                            // email and sent to login, with the email passed as navigation data in
                            // both cases.
                            if (await _systemSettingsDataService.GetSettingValueAsync<bool>("SMSConfirmationEnabled"))
                            {
                                await NavigationService.NavigateToAsync<ConfirmViewModel>( this._email.Value);
                            }
                            else
                            {
                                await DialogService.ShowDialog($"Please check your email to verify your account.", "Success", "OK");
                                await NavigationService.NavigateToAsync<LoginViewModel>( this._email.Value);
                            }
                        }
                    }
                    catch (ResponseStatusException ex)
                    {
                        string supportPhone = await _systemSettingsDataService.GetSettingValueAsync<string>("DefaultPhoneNumberDisplay");
                        string appName = await _systemSettingsDataService.GetSettingValueAsync<string>("BeltaFen.ApplicationName");

                        DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                        // The exception has read ResponseStatus from the error body; a body without
                        // it, or without an ErrorCode, leaves the generic message.
                        var errors = ex.ResponseStatus;

                        // Codes not listed below keep this generic text; the account-exists and
                        // email-used codes both map to the same email-used message.
                        var message = "An error occurred.";
                        switch (errors?.ErrorCode)
                        {
                            case "CreateAccount_EmailAgeScoreTooHigh":
                                message = AppResources.CreateAccount_EmailAgeScoreTooHigh;
                                break;
                            case "CreateAccount_TeleSignScoreTooHigh":
                                message = AppResources.CreateAccount_TeleSignScoreTooHigh;
                                break;
                            case "CreateAccount_PhoneAlreadyExist":
                                message = AppResources.CreateAccount_PhoneAlreadyExist;
                                break;
                            case "CreateAccount_AccountAlreadyExist":
                            case "EmailAlreadyUsed":
                                message = AppResources.EmailUsedMessage;
                                break;
                        }
                        // A code containing this phone-format text is shown as the message itself,
                        // overriding any mapping above; for example the code "The phone number is
                        // invalid. It must have format X" becomes the dialog text unchanged.
                        if (errors?.ErrorCode?.Contains("The phone number is invalid. It must have format ") == true)
                        {
                            message = errors.ErrorCode;
                        }

                        // string.Format fills {0} with the application name and {1} with the
                        // support phone where the chosen text contains them; text without
                        // placeholders passes through as is.
                        await DialogService.ShowDialog(string.Format(message, appName, supportPhone), AppResources.Error,
                                AppResources.OkButtonText);
                    }
                }
            }
            else
            {
                // Only a field validation failure sets this to false; a rejected server call
                // leaves it true.
                this.IsValid = false;
            }
            // Reached on every path that does not throw, including success, where navigation to
            // the next page has already been awaited.
            IsBusy = false;
            DependencyService.Get<ILoadingPageService>().HideLoadingPage();
        }
        #endregion

        #region Method
        /// <summary>
        /// Add the validation rules on the fields that need to be validated
        /// </summary>
        private void AddValidations()
        {
            _name.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A name is required." });
            _email.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A email is required." });
            _email.Validations.Add(new EmailRule<string> { ValidationMessage = "A email must be valid." });
            _password.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A password is required." });
            _confirmPassword.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A confirm password is required." });
            // Before each confirm check, CompareValue is set from the current password by
            // ValidatePassword or ValidateConfirmPassword.
            _confirmPassword.Validations.Add(new ConfirmPasswordRule<string> { ValidationMessage = "Passwords must match." });
            _phone.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A phone number is required." });
            _phone.Validations.Add(new PhoneNumberRule<string> { ValidationMessage = "Invalid phone number format." });

        }

        /// <summary>
        /// Run the validation methods for the fields we want to validate
        /// </summary>
        private bool Validate()
        {
            // All four calls run before the results are combined, so each field gets its own
            // validation messages instead of stopping at the first failure; confirm password is
            // checked separately by the caller.
            var isValidUser = ValidateName();
            var isValidEmail = ValidatEmail();
            var isValidPhone = ValidatePhone();
            var isValidPassword = ValidatePassword();

            return isValidUser && isValidPassword && isValidPhone && isValidEmail;
        }

        /// <summary>
        /// Validate the email
        /// </summary>
        private bool ValidatEmail()
        {
            return this._email.Validate();
        }
        
        /// <summary>
        /// Validate the password
        /// </summary>
        private bool ValidatePassword()
        {
            // Updating the compare value here keeps the confirm-password rule in step with the
            // latest password even when only the password field was edited.
            this.ConfirmPassword.CompareValue = this.Password.Value;
            return this.Password.Validate();
        }

        /// <summary>
        /// Validate the confirm password
        /// </summary>
        private bool ValidateConfirmPassword()
        {
            // The password is copied in again before checking, so the comparison uses the current
            // password; this field is checked through ValidateConfirmationPassword rather than
            // Validate.
            this.ConfirmPassword.CompareValue = this.Password.Value;
            return this.ConfirmPassword.ValidateConfirmationPassword();
        }

        /// <summary>
        /// Validate the name
        /// </summary>
        private bool ValidateName()
        {
            return this._name.Validate();
        }
        
        /// <summary>
        /// Validate the phone number
        /// </summary>
        private bool ValidatePhone()
        {
            return this._phone.Validate();
        }
        #endregion
    }
}
