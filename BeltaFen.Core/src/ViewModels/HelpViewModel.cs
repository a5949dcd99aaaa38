/*
 * Backs a help page whose only behavior is the menu button. The button shows in portrait
 * orientation and opens the side menu when tapped. The constructor subscribes to display changes
 * and calls the handler once with null arguments, so the starting orientation applies before any
 * change event arrives.
 */
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    public class HelpViewModel : ViewModelBase
    {
        bool _showMenuIcon;

        public HelpViewModel(IConnectionService connectionService, INavigationService navigationService, IDialogService dialogService) : base(connectionService, navigationService, dialogService)
        {
            DeviceDisplay.MainDisplayInfoChanged += OnMainDisplayInfoChanged;
            OnMainDisplayInfoChanged(null, null);
        }

        public bool ShowMenuIcon
        {
            get => _showMenuIcon;
            set
            {
                _showMenuIcon = value;
                OnPropertyChanged(nameof(ShowMenuIcon));
            }
        }

        protected Application CurrentApplication {
            get { return Application.Current; }
        }

        #region Commands
        public ICommand OpenMenuCommand => new Command(OnOpenMenu);
        #endregion

        #region Command Actions
        /// <summary>
        /// The menu icon shows in portrait.
        /// </summary>
        void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            // Null arguments come from the constructor call, so the current display info is read
            // directly.
            var mainDisplayInfo = e == null ? DeviceDisplay.MainDisplayInfo : e.DisplayInfo;
            ShowMenuIcon = mainDisplayInfo.Orientation == DisplayOrientation.Portrait;
        }

        void OnOpenMenu()
        {
            // The menu opens only when the main page is a MainView; otherwise the tap does
            // nothing.
            var mainView = CurrentApplication.MainPage as MainView;

            if (mainView != null)
            {
                mainView.IsPresented = true;
            }
        }
        #endregion
    }
}
