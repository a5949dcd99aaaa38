/*
 * Loads the terms text into Content while IsBusy is set. Each of the two outcomes first reports
 * the user's answer to the service and then navigates away, so the answer is sent before this page
 * is left.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.ViewModels.Base;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    /// <summary>
    /// Shows the company's terms after login. Accepting records the acknowledgement and opens the
    /// main page; cancelling records the refusal and returns to login.
    /// </summary>
    public class TermsAndConditionsViewModel : ViewModelBase
    {
        private readonly ITermsAndConditionsService _termsAndConditionsService;
        private string _content;

        public TermsAndConditionsViewModel(IConnectionService connectionService,
            INavigationService navigationService,
            IDialogService dialogService,
            ITermsAndConditionsService termsAndConditionsService)
            : base(connectionService, navigationService, dialogService)
        {
            _termsAndConditionsService = termsAndConditionsService;
        }

        public ICommand CancelCommand => new Command(OnCancel);

        public string Content
        {
            get => _content;
            set
            {
                _content = value;
                OnPropertyChanged(nameof(Content));
            }
        }

        public override async Task InitializeAsync(object data)
        {
            IsBusy = true;
            var terms = await _termsAndConditionsService.GetTerms();
            // A null terms object leaves Content null instead of throwing.
            Content = terms?.Content;
            IsBusy = false;
        }

        /// <summary>
        /// Unlike OnCancel, this is public, takes a sender and has no command here, so the view
        /// calls it directly.
        /// </summary>
        public async void OnAccept(object sender)
        {
            // Navigation to MainViewModel starts only after the acknowledgement call has finished.
            await _termsAndConditionsService.AcknowledgeTerms(true);
            await NavigationService.NavigateToAsync<MainViewModel>();
        }

        private async void OnCancel()
        {
            await _termsAndConditionsService.AcknowledgeTerms(false);
            await NavigationService.NavigateToAsync<LoginViewModel>();
        }
    }
}
