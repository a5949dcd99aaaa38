/*
 * Lets a user ask for a password reset by email. The constructor attaches a required rule and an
 * email-format rule to the Email field, so it can be validated as soon as the view model exists.
 * ValidateUserNameCommand runs those rules. ResetCommand sends the reset request only when Email
 * is valid, shows a confirmation that names the address, and goes to the login view model. A
 * ResponseStatusException from the service is reported as an unregistered address and clears the
 * field. Back also navigates to login.
 */
using System;
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.ViewModels.Base;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    public class ForgotPasswordViewModel : ViewModelBase
    {
        #region Properties 
        bool _isValid;
        readonly IAuthenticationService _authenticationService;
        Validations.ValidatableObject<string> _email;

        public Validations.ValidatableObject<string> Email
        {
            get => _email;
            set
            {
                _email = value;
                OnPropertyChanged(nameof(Email));
            }
        }
        
        public bool IsValid
        {
            get => _isValid;
            set
            {
                _isValid = value;
                OnPropertyChanged(nameof(IsValid));
            }
        }
        #endregion

        #region Commands
        public ICommand BackCommand => new Command(OnBack);
        public ICommand ResetCommand => new Command(OnReset);
        public ICommand ValidateUserNameCommand => new Command(() => ValidateUserName());
        #endregion

        #region Command actions
        async void OnReset(object obj)
        {
            // Reset reads Email.IsValid without running the rules itself. When the field is not
            // valid, nothing is sent and no dialog is shown.
            if (Email.IsValid)
            {
                try
                {
                    await _authenticationService.ResetPassword(Email.Value);
                    await DialogService.ShowDialog($"An email as been sent to {Email.Value} with a temporary password. Please use the generated password to login and change your password through the app's settings.", "Password reset email sent", "OK");
                    await NavigationService.NavigateToAsync<LoginViewModel>();
                }
                catch (ResponseStatusException ex)
                {
                    await DialogService.ShowDialog($"Sorry, the email {Email.Value} is not registered in our system. Please verify you have entered the correct email address.", "Email address error", "OK");
                    // The field is emptied so the address has to be entered again.
                    Email.Value = "";
                }
            }
        }

        public ForgotPasswordViewModel(IConnectionService connectionService,
            INavigationService navigationService, IDialogService dialogService, IAuthenticationService authenticationService) :
             base(connectionService, navigationService, dialogService)
         {
            _authenticationService = authenticationService;
            _email = new Validations.ValidatableObject<string>();
            AddValidations();
         }

        async void OnBack()
        {
            // Back navigates to the login view model rather than returning to the previous page.
            await NavigationService.NavigateToAsync<LoginViewModel>();
        }

        /// <summary>
        /// Add your form validations here
        /// </summary>
        void AddValidations()
        {
            // The not-empty rule is added before the format rule, so the two checks run on the
            // same value in that order.
            _email.Validations.Add(new Validations.IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "A email is required."
            });

            _email.Validations.Add(new Validations.EmailRule<string>
            {
                ValidationMessage = "A email must be valid."
            });
        }

        /// <summary>
        /// Validate this instance.
        /// </summary>
        bool Validate()
        {
            return ValidateUserName();
        }

        /// <summary>
        /// Validates the username.
        /// </summary>
        /// <returns><c>true</c>, if username was validated, <c>false</c> otherwise.</returns>
        bool ValidateUserName()
        {
            return _email.Validate();
        }
        #endregion
    }
}
