/*
 * A page model with one command, which opens the side menu by working on the application's root
 * page directly rather than through the navigation service.
 */
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Views;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    /// <summary>
    /// The developer settings page's only action is opening the side menu.
    /// </summary>
    public class DevSettingsViewModel : ViewModelBase
    {
        public DevSettingsViewModel(IConnectionService connectionService, INavigationService navigationService, IDialogService dialogService)
            : base(connectionService, navigationService, dialogService)
        {
        }

        protected Application CurrentApplication => Application.Current;

        public ICommand OpenMenuCommand => new Command(OnOpenMenu);

        private void OnOpenMenu()
        {
            // Only a root page of type MainView has a menu to open. With any other root page, such
            // as a login page, the tap does nothing.
            if (CurrentApplication.MainPage is MainView mainView)
            {
                mainView.IsPresented = true;
            }
        }
    }
}
