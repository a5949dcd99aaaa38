/*
 * The page model for the order review pop-up, with two validatable text fields and two commands.
 * One command validates UserName; the other closes the pop-up by navigating back, without
 * validating, saving or returning anything entered.
 */
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Validations;
using BeltaFen.Core.ViewModels.Base;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    /// <summary>
    /// Order review pop-up: a notes field (bound to Email) and a confirm button that closes it.
    /// </summary>
    public class OrderReviewViewModel : ViewModelBase
    {
        /// <summary>
        /// No validation rules are added to either field here.
        /// </summary>
        private ValidatableObject<string> _email = new ValidatableObject<string>();
        private ValidatableObject<string> _userName = new ValidatableObject<string>();

        public OrderReviewViewModel(IConnectionService connectionService, INavigationService navigationService, IDialogService dialogService)
            : base(connectionService, navigationService, dialogService)
        {
        }

        /// <summary>
        /// Each read builds a new Command that validates UserName only.
        /// </summary>
        public ICommand ValidateNameCommand => new Command(() => UserName.Validate());

        public ICommand OrderConfirmCommand => new Command(async () => await NavigationService.NavigateBackAsync());

        public ValidatableObject<string> Email
        {
            get => _email;
            set
            {
                _email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        public ValidatableObject<string> UserName
        {
            get => _userName;
            set
            {
                _userName = value;
                OnPropertyChanged(nameof(UserName));
            }
        }
    }
}
