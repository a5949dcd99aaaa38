using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.ViewModels.Base;

namespace BeltaFen.Core.ViewModels
{
    /// <summary>
    /// First screen. Once the splash animation ends, a signed-in user goes to the main page and
    /// anyone else to the login page.
    /// </summary>
    public class SplashViewModel : ViewModelBase
    {
        private readonly IAuthenticationService _authenticationService;

        public SplashViewModel(IConnectionService connectionService,
            INavigationService navigationService,
            IDialogService dialogService,
            IAuthenticationService authenticationService)
            : base(connectionService, navigationService, dialogService)
        {
            _authenticationService = authenticationService;
        }

        public async void OnGetStarted()
        {
            if (_authenticationService.IsUserAuthenticated)
            {
                await NavigationService.NavigateToAsync<MainViewModel>();
            }
            else
            {
                await NavigationService.NavigateToAsync<LoginViewModel>();
            }
        }
    }
}
