/*
 * Shows a web address taken from the server's settings and opens a second, policy address in the
 * system browser. The constructor subscribes to display changes and then runs the handler once, so
 * ShowMenuIcon is correct before the first rotation. InitializeAsync then fills AboutUsUrl, and
 * its setter raises PropertyChanged for the bound view. The menu command opens the side menu only
 * when the app's main page is a MainView.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    /// <summary>
    /// About-us page: shows the company's about-us page (server setting "AboutUsUrl") and opens
    /// the privacy policy in the browser.
    /// </summary>
    public class PrivacyPolicyViewModel : ViewModelBase
    {
        private readonly ISystemSettingsDataService _systemSettingsDataService;
        private string _aboutUsUrl;
        private bool _showMenuIcon;

        public PrivacyPolicyViewModel(IConnectionService connectionService,
            INavigationService navigationService,
            IDialogService dialogService,
            ISystemSettingsDataService systemSettingsDataService)
            : base(connectionService, navigationService, dialogService)
        {
            _systemSettingsDataService = systemSettingsDataService;
            DeviceDisplay.MainDisplayInfoChanged += OnMainDisplayInfoChanged;
            // Passing null arguments makes the handler read the current display directly, because
            // no event data exists yet.
            OnMainDisplayInfoChanged(null, null);
        }

        protected Application CurrentApplication => Application.Current;

        /// <summary>
        /// Each read builds a new Command with no canExecute, so the button stays enabled while a
        /// lookup is still running.
        /// </summary>
        public ICommand OpenPrivacyPolicyCommand => new Command(OnOpenPrivacyPolicy);

        public ICommand OpenMenuCommand => new Command(OnOpenMenu);

        public string AboutUsUrl
        {
            get => _aboutUsUrl;
            set
            {
                _aboutUsUrl = value;
                OnPropertyChanged(nameof(AboutUsUrl));
            }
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

        public override async Task InitializeAsync(object data)
        {
            AboutUsUrl = await _systemSettingsDataService.GetSettingValueAsync<string>("AboutUsUrl");
        }

        private async void OnOpenPrivacyPolicy()
        {
            var privacyPolicy = await _systemSettingsDataService.GetPrivacyPolicyUrl();
            // A null result or an empty Url does nothing, so the tap is ignored without any
            // message.
            if (!string.IsNullOrEmpty(privacyPolicy?.Url))
            {
                await Browser.OpenAsync(privacyPolicy.Url, BrowserLaunchMode.SystemPreferred);
            }
        }

        private void OnOpenMenu()
        {
            // If the main page is any other kind of page, the pattern does not match and the tap
            // does nothing.
            if (CurrentApplication.MainPage is MainView mainView)
            {
                mainView.IsPresented = true;
            }
        }

        private void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            // e is null only for the constructor's direct call; real events carry the new display
            // info. Landscape, Square and Unknown orientations all hide the menu icon.
            var mainDisplayInfo = e == null ? DeviceDisplay.MainDisplayInfo : e.DisplayInfo;
            ShowMenuIcon = mainDisplayInfo.Orientation == DisplayOrientation.Portrait;
        }
    }
}
