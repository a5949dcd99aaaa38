/*
 * Holds a fixed list of menu entries; each has an icon name and a label, and plain pages also name
 * the view model to open. Taps arrive as ItemTappedEventArgs. Log out, tutorial and email support
 * are handled here, and every other entry navigates to its view model. Counts on two entries come
 * as messages from HomeViewModel, once InitializeAsync has subscribed to them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    /// <summary>
    /// The side menu of the main page. A tapped entry closes the menu and opens its page; the
    /// scheduled rides and promotions entries carry the counts the home screen publishes.
    /// </summary>
    public class MenuViewModel : ViewModelBase
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly ISystemSettingsDataService _systemSettingsDataService;
        private readonly ISettingsService _settingsService;
        private readonly IPhoneService _phoneService;
        private ObservableCollection<MainMenuItem> _menuItems;

        public MenuViewModel(IConnectionService connectionService,
            INavigationService navigationService,
            IDialogService dialogService,
            IAuthenticationService authenticationService,
            ISystemSettingsDataService systemSettingsDataService,
            ISettingsService settingsService,
            IPhoneService phoneService)
            : base(connectionService, navigationService, dialogService)
        {
            _authenticationService = authenticationService;
            _systemSettingsDataService = systemSettingsDataService;
            _settingsService = settingsService;
            _phoneService = phoneService;
            // Tutorial, Email Support and Log Out have no ViewModelType. They depend on their own
            // cases in OnMenuItemTapped, because the default case navigates with ViewModelType.
            _menuItems = new ObservableCollection<MainMenuItem>
            {
                new MainMenuItem { MenuItemType = MenuItemType.Ride, Icon = "taxi", MenuText = "Book a Ride", ViewModelType = typeof(HomeViewModel) },
                new MainMenuItem { MenuItemType = MenuItemType.ScheduledRides, Icon = "calendar-alt", MenuText = "Scheduled Rides", ViewModelType = typeof(ScheduledRidesViewModel) },
                new MainMenuItem { MenuItemType = MenuItemType.History, Icon = "history", MenuText = "History", ViewModelType = typeof(HistoryViewModel) },
                new MainMenuItem { MenuItemType = MenuItemType.Promos, Icon = "tags", MenuText = "Promotions", ViewModelType = typeof(PromosViewModel) },
                new MainMenuItem { MenuItemType = MenuItemType.Notifications, Icon = "bell", MenuText = "Notifications", ViewModelType = typeof(NotificationSettingsViewModel) },
                new MainMenuItem { MenuItemType = MenuItemType.Settings, Icon = "cog", MenuText = "Settings", ViewModelType = typeof(SettingsViewModel) },
                new MainMenuItem { MenuItemType = MenuItemType.Tutorial, Icon = "question-circle", MenuText = "Tutorial" },
                new MainMenuItem { MenuItemType = MenuItemType.AboutUs, Icon = "info-circle", MenuText = "About Us", ViewModelType = typeof(PrivacyPolicyViewModel) },
                new MainMenuItem { MenuItemType = MenuItemType.EmailSupport, Icon = "envelope", MenuText = "Email Support" },
                new MainMenuItem { MenuItemType = MenuItemType.Logout, Icon = "sign-out-alt", MenuText = "Log Out" },
            };
        }

        /// <summary>
        /// Takes object because the command receives the list's ItemTappedEventArgs, not the item
        /// itself.
        /// </summary>
        public ICommand MenuItemTappedCommand => new Command<object>(OnMenuItemTapped);

        public ObservableCollection<MainMenuItem> MenuItems
        {
            get => _menuItems;
            set
            {
                _menuItems = value;
                OnPropertyChanged(nameof(MenuItems));
            }
        }

        /// <summary>
        /// Subscribes once per call, like the other view models; MainViewModel calls it once.
        /// </summary>
        public override Task InitializeAsync(object data)
        {
            // Publishers must send with HomeViewModel as the sender type and an int argument, or
            // these handlers are never called.
            MessagingCenter.Subscribe<HomeViewModel, int>(this, "RideScheduled", (sender, count) => SetCount(MenuItemType.ScheduledRides, count));
            MessagingCenter.Subscribe<HomeViewModel, int>(this, "PromoChanged", (sender, count) => SetCount(MenuItemType.Promos, count));
            return Task.CompletedTask;
        }

        private void SetCount(MenuItemType menuItemType, int count)
        {
            // First throws InvalidOperationException if MenuItems has been replaced by a list
            // without an entry of this type.
            MenuItems.First(m => m.MenuItemType == menuItemType).Count = count;
        }

        private async void OnMenuItemTapped(object itemTappedEventArgs)
        {
            // Anything other than ItemTappedEventArgs carrying a MainMenuItem is ignored.
            var menuItem = (itemTappedEventArgs as ItemTappedEventArgs)?.Item as MainMenuItem;
            if (menuItem == null)
            {
                return;
            }

            if (menuItem.MenuItemType == MenuItemType.Logout)
            {
                // Sign-out completes before "Logout" is broadcast and before the login page opens.
                // The "CloseMenu" message is not sent on this path.
                await _authenticationService.Logout();
                MessagingCenter.Send(this, "Logout");
                await NavigationService.NavigateToAsync<LoginViewModel>();
                return;
            }

            // The menu is told to close before any page opens or the mail composer appears.
            MessagingCenter.Send(this, "CloseMenu");

            switch (menuItem.MenuItemType)
            {
                case MenuItemType.Tutorial:
                    // DependencyService returns null where no platform implementation is
                    // registered, and the ?. then skips the tutorial.
                    DependencyService.Get<ITutorialPageService>()?.ShowTutorialPage(ScreenType.MainMap);
                    break;
                case MenuItemType.EmailSupport:
                    await SendSupportEmail();
                    break;
                default:
                    await NavigationService.NavigateToAsync(menuItem.ViewModelType);
                    break;
            }
        }

        /// <summary>
        /// Opens the mail composer to the company's support address (server setting
        /// "SupportEmail"), with the app and device details attached.
        /// </summary>
        private async Task SendSupportEmail()
        {
            var supportEmail = await _systemSettingsDataService.GetSettingValueAsync<string>("SupportEmail");
            var recipients = new List<string>();
            // With no support address configured, the composer opens with no recipient instead of
            // failing.
            if (!string.IsNullOrEmpty(supportEmail))
            {
                recipients.Add(supportEmail);
            }

            // Three lines separated by \n: the user name, the app version and build joined by a
            // hyphen, and the device's platform and model.
            var info = $"User: {_settingsService.UserNameSetting}\nApp version: {AppInfo.VersionString}-{AppInfo.BuildString}\nDevice: {DeviceInfo.Platform} {DeviceInfo.Model}";
            await _phoneService.SendEmail("Support request", "", recipients, info);
        }
    }
}
