/*
 * Drives the login screen. Email and password sit in ValidatableObject wrappers whose rules are
 * attached in the constructor. The login command validates both fields, checks connectivity,
 * authenticates, and stores the session and user id in settings. After a successful login it
 * passes the fetched server settings to the app container and syncs the push token with the
 * server. It then navigates to the terms page or the main page. Failed logins are split into
 * unactivated accounts, whose confirmation path depends on server settings, and unknown
 * credentials. InitializeAsync clears the stored session id and decides whether the register
 * button shows.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Validations;
using Xamarin.Essentials;
using Xamarin.Forms;
using BeltaFen.Core.ViewModels;
using BeltaFen.Core.Bootstrap;
using System.Collections.Generic;
using BeltaFen.Core.Views;

namespace BeltaFen.Core.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {
        #region Fields

        private readonly IAuthenticationService _authenticationService;
        private readonly ISettingsService _settingsService;
        private readonly ISystemSettingsDataService _systemSettingsDataService;
        private readonly ITermsAndConditionsService _termsAndConditionsService;
        private readonly IUserSettingsDataService _userSettingsDataService;
        /// <summary>
        /// Not set by the constructor; OnLogin resolves it from DependencyService just before
        /// sending the login event.
        /// </summary>
        private IEventTracker _eventTracker;

        private ValidatableObject<string> _email;
        private ValidatableObject<string> _password;
        /// <summary>
        /// OnLogin resets this to true at the start of each attempt and sets it to false only when
        /// field validation fails.
        /// </summary>
        private bool _isValid = false;

        /// <summary>
        /// Starts false, so the register button stays hidden until InitializeAsync reads the server
        /// setting.
        /// </summary>
        private bool _showRegister = false;

        #endregion

        #region Constructors

        public LoginViewModel(
            IConnectionService connectionService,
            ISettingsService settingsService,
            IUserSettingsDataService userSettingsDataService,
            INavigationService navigationService,
            ITermsAndConditionsService termsAndConditionsService,
            IAuthenticationService authenticationService,
            ISystemSettingsDataService systemSettingsDataService,
            IDialogService dialogService)
            : base(connectionService,
                 navigationService,
                 dialogService)
        {
            _authenticationService = authenticationService;
            _settingsService = settingsService;
            _systemSettingsDataService = systemSettingsDataService;
            _termsAndConditionsService = termsAndConditionsService;
            _userSettingsDataService = userSettingsDataService;
            // AddValidations attaches rules directly to these instances, so they must exist first;
            // replacing Email or Password through a setter later installs an object without these
            // rules.
            _email = new ValidatableObject<string>();
            _password = new ValidatableObject<string>();

            AddValidations();
        }

        #endregion

        #region Command Implementations

        /// <summary>
        /// Each command property has an expression body, so every read builds a new Command around
        /// its handler.
        /// </summary>
        public ICommand LoginCommand => new Command(OnLogin);

        public ICommand RegisterCommand => new Command(OnRegister);

        /// <summary>
        /// The bool from validation is discarded here; these commands only run the field's rules.
        /// </summary>
        public ICommand ValidatePasswordCommand => new Command(() => ValidatePassword());

        public ICommand ValidateUserNameCommand => new Command(() => ValidateUserName());

        public ICommand ForgotPasswordCommand => new Command(() => ForgotPassword());
        #endregion

        #region Properties

        /// <summary>
        /// Setters raise PropertyChanged with a literal name, so renaming a property also needs its
        /// string changed.
        /// </summary>
        public bool ShowRegister
        {
            get => _showRegister;
            set
            {
                _showRegister = value;
                OnPropertyChanged("ShowRegister");
            }
        }

        public bool IsValid
        {
            get => _isValid;
            set
            {
                _isValid = value;
                OnPropertyChanged("IsValid");
            }
        }

        public ValidatableObject<string> Email
        {
            get => _email;
            set
            {
                _email = value;
                OnPropertyChanged("Email");
            }
        }

        public ValidatableObject<string> Password
        {
            get => _password;
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// Navigates to the forgot-password page only when ConnectionService reports a connection;
        /// otherwise it shows a connection dialog and stays here.
        /// </summary>
        private async void ForgotPassword()
        {
            IsBusy = true;
            if (ConnectionService.IsConnected)
            {
                await NavigationService.NavigateToAsync<ForgotPasswordViewModel>();
            }
            else
            {
                await DialogService.ShowDialog("Sorry your device is not connected to the internet at this time please try again later.", "Connection Issue", "OK");
            }
        }

        /// <summary>
        /// Runs as an async void command handler, so failures are handled here. The outer catch
        /// turns exceptions into dialogs, and the finally block clears IsBusy and hides the loading
        /// page on every exit path.
        /// </summary>
        private async void OnLogin()
        {
            try
            {
                // The loading page is created and shown before validation, so even a validation
                // failure shows it until the finally block hides it.
                DependencyService.Get<ILoadingPageService>().InitLoadingPage(new LoadingPage());
                DependencyService.Get<ILoadingPageService>().ShowLoadingPage();
                IsBusy = true;
                // Reset before validating so the false state from an earlier failed attempt does
                // not remain.
                IsValid = true;

                if (Validate())
                {
                    if (ConnectionService.IsConnected)
                    {
                        var authenticationResult = await _authenticationService.Authenticate(Email.Value, Password.Value);

                        if (authenticationResult.IsAuthenticated)
                        {
                            // On success the session id is stored, and the returned userName is
                            // saved as both the user id and the user name.
                            _settingsService.SessionIdSetting = authenticationResult.sessionId;
                            _settingsService.UserIdSetting = authenticationResult.userName;
                            _settingsService.UserNameSetting = authenticationResult.userName;

                            // This resolves the settings service through AppContainer rather than
                            // the injected field. It passes the server settings to
                            // RegisterDependencies before any later call in this method.
                            var serverSettings = await AppContainer.Resolve<ISystemSettingsDataService>().GetServerSettingsAsync();
                            AppContainer.RegisterDependencies(serverSettings);

                            // Token cases: an old "a" with a new "b" replaces a with b on the
                            // server. No old token, or an old token equal to the new one,
                            // registers the new token. An empty new token skips both calls.
                            var newpushDeviceToken = _settingsService.GetItem("NewPushDeviceToken");
                            var pushDeviceToken = _settingsService.GetItem("PushDeviceToken");
                            // Only ResponseStatusException is absorbed here, so a server rejection
                            // of the token call still lets login continue; other exceptions reach
                            // the outer catch.
                            try
                            {
                                if (!string.IsNullOrEmpty(pushDeviceToken) && !string.IsNullOrEmpty(newpushDeviceToken) && newpushDeviceToken != pushDeviceToken)
                                {
                                    // The platform argument is Apple on iOS and Android on every
                                    // other platform.
                                    await _userSettingsDataService.ReplaceForPushNotification(newpushDeviceToken, pushDeviceToken,
                                    DeviceInfo.Platform == DevicePlatform.iOS ? PushNotificationServicePlatform.Apple : PushNotificationServicePlatform.Android);
                                }
                                else if (!string.IsNullOrEmpty(newpushDeviceToken))
                                {
                                    await _userSettingsDataService.RegisterForPushNotification(newpushDeviceToken,
                                    DeviceInfo.Platform == DevicePlatform.iOS ? PushNotificationServicePlatform.Apple : PushNotificationServicePlatform.Android);
                                }
                               
                            }
                            catch (ResponseStatusException ex)
                            {
                                string newToken =  _settingsService.GetItem("NewPushDeviceToken");
                                string replaceToken = newToken.Remove(0);
                            }

                            // IsBusy is cleared before the terms check, and the loading page is
                            // hidden before either navigation.
                            IsBusy = false;
                            var showTermsAndConditions = await _termsAndConditionsService.ShowTermsAndConditions();
                            DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                            // ShowTermsAndConditions picks the landing page: true opens the terms
                            // page, false goes straight to the main page.
                            if (showTermsAndConditions)
                            {
                                await NavigationService.NavigateToAsync<TermsAndConditionsViewModel>();
                            }
                            else
                            {
                                await NavigationService.NavigateToAsync<MainViewModel>();
                            }

                            // Tracking runs after navigation and swallows any exception from
                            // resolving or sending, so it cannot change the login outcome; the
                            // event carries the entered email.
                            try
                            {
                                _eventTracker = DependencyService.Get<IEventTracker>();
                                _eventTracker.SendEvent("login", new Dictionary<string, string> { { "Email", Email.Value } });
                            }
                            catch(Exception ex)
                            {

                            }

                        }
                        else
                        {
                            // An unactivated account is checked before the invalid-credentials
                            // flag; a failed result matching neither shows no dialog in this
                            // branch.
                            if (!authenticationResult.IsAccountActivated)
                            {
                                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                                // No session was created, so the entered email itself is saved as
                                // the user id.
                                _settingsService.UserIdSetting = Email.Value;
                                // The server flags are checked in order. SMS confirmation shows a
                                // dialog and opens the confirm page with the email. Otherwise
                                // email confirmation shows a dialog only. With neither flag, the
                                // dialog includes the DefaultPhoneNumberDisplay setting.
                                if (await _systemSettingsDataService.GetSettingValueAsync<bool>("SMSConfirmationEnabled"))
                                {
                                    await DialogService.ShowDialog("Your account is not confirmed. Please confirm your account.", "Error logging you in", "OK");
                                    await NavigationService.NavigateToAsync<ConfirmViewModel>(Email.Value);
                                }
                                else if (await _systemSettingsDataService.GetSettingValueAsync<bool>("EmailConfirmationEnabled"))
                                    await DialogService.ShowDialog("Your account is not confirmed. Please check your email for an activation link and then try again.", "Error logging you in", "OK");
                                else
                                    await DialogService.ShowDialog("Your account is not confirmed. Please contact us @ " + (await _systemSettingsDataService.GetSettingValueAsync<string>("DefaultPhoneNumberDisplay")) + "", "Error logging you in", "OK");
                            }
                            else if (authenticationResult.InvalidUserNamePassword)
                            {
                                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                                await DialogService.ShowDialog("This username/password combination isn't known", "Error logging you in", "OK");
                            }
                        }
                    }
                    else
                    {
                        // ConnectionService reported no connection, so no authentication call is
                        // made.
                        DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                        await DialogService.ShowDialog("Sorry it looks like there is a problem connecting to our service. Please try again later.", "Connection Error.", "OK");
                    }
                }
                else
                {
                    // Validation failed, so nothing is sent and IsValid turns false for the view.
                    IsValid = false;
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                // HttpRequestExceptionEx gets the same connection message as the offline case; any
                // other exception gets a generic error dialog.
                if (ex is HttpRequestExceptionEx httpException)
                {
                    await DialogService.ShowDialog("Sorry it looks like there is a problem connecting to our service. Please try again later.", "Connection Error.", "OK");
                }
                else
                {
                    await DialogService.ShowDialog("Unknown error occured. Please Try again.", "ERROR!", "OK");
                }
            }
            finally
            {
                // Runs on every path, so HideLoadingPage may be called again after a branch has
                // already hidden the page.
                IsBusy = false;
                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
            }
        }

        /// <summary>
        /// Same shape as ForgotPassword, but it opens registration.
        /// </summary>
        private async void OnRegister()
        {
            IsBusy = true;
            if (ConnectionService.IsConnected)
            {
                await NavigationService.NavigateToAsync<RegistrationViewModel>();
            }
            else
            {
                await DialogService.ShowDialog("Sorry your device is not connected to the internet at this time please try again later.", "Connection Issue", "OK");
            }
        }

        /// <summary>
        /// Each initialization blanks SessionIdSetting. ShowRegister is the inverse of the
        /// BeltaFen.HideRegistrationButton setting, so a true setting hides the button.
        /// </summary>
        public override async Task InitializeAsync(object data)
        {
            // Ensure the logout of any credential stored in smartphone.

            _settingsService.SessionIdSetting = "";
            bool hideRegistration = await _systemSettingsDataService.GetSettingValueAsync<bool>("BeltaFen.HideRegistrationButton");
            ShowRegister = !hideRegistration;
        }
        private void AddValidations()
        {
            // Email must pass both the non-empty rule and the email-format rule; the password only
            // has to be non-empty.
            _email.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A email is required." });
            _email.Validations.Add(new EmailRule<string> { ValidationMessage = "A email must be valid." });
            _password.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A password is required." });
        }

        /// <summary>
        /// Both results are computed into locals before combining, so an invalid email does not
        /// skip the password check as a direct &amp;&amp; would.
        /// </summary>
        private bool Validate()
        {
            bool isValidUser = ValidateUserName();
            bool isValidPassword = ValidatePassword();

            return isValidUser && isValidPassword;
        }

        /// <summary>
        /// Runs the rules of the email field.
        /// </summary>
        private bool ValidateUserName()
        {
            return _email.Validate();
        }

        private bool ValidatePassword()
        {
            return _password.Validate();
        }

        #endregion

    }
}
