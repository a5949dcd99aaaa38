/*
 * Holds the menu view model passed to the constructor and exposes it for binding. Initialization
 * runs the menu setup and navigation to the home screen together.
 */
using System;
using System.Threading.Tasks;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.ViewModels.Base;

namespace BeltaFen.Core.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Set only from the constructor or the MenuViewModel setter; InitializeAsync reads this
        /// field, so a menu assigned through the property before initialization is the one that
        /// gets initialized.
        /// </summary>
        MenuViewModel _menuViewModel = null;

        #endregion

        #region Constructors

        public MainViewModel(
           IConnectionService connectionService,
           INavigationService navigationService,
           IDialogService dialogService,
           MenuViewModel menuViewModel)
           : base(connectionService,
                 navigationService,
                 dialogService)
        {
            _menuViewModel = menuViewModel;
        }

        #endregion

        #region Properties

        public MenuViewModel MenuViewModel
        {
            get => _menuViewModel;
            set
            {
                _menuViewModel = value;
                // Raising the change lets a bound view switch to a replaced menu view model.
                OnPropertyChanged("MenuViewModel");
            }
        }

        #endregion

        public override async Task InitializeAsync(object data)
        {
            // The menu and home navigation start together, and this method finishes only when both
            // complete. A failure in either one faults the returned task.
            await Task.WhenAll(_menuViewModel.InitializeAsync(data), NavigationService.NavigateToAsync<HomeViewModel>());
        }
    }
}
