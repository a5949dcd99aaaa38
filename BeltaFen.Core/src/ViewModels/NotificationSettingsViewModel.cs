/*
 * Loads the account's notification flags, shows one row per flag and writes each change straight
 * back to the server. The _loading flag is set while InitializeAsync applies server values, so
 * those assignments trigger no saves. After loading, the master switch and every enabled row write
 * into the shared _settings object and send the whole object. Rows find their flag by reflection
 * on Name, so Name must match a NotificationSettings property exactly.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;

namespace BeltaFen.Core.ViewModels
{
    /// <summary>
    /// The user's notification choices, merged with what the company offers. A flag the company
    /// does not offer (null) is listed but cannot be switched. Every change is saved at once.
    /// </summary>
    public class NotificationSettingsViewModel : ViewModelBase
    {
        private readonly IUserSettingsDataService _userSettingsDataService;
        /// <summary>
        /// Empty until InitializeAsync replaces it, so the page binds to an empty list before
        /// loading.
        /// </summary>
        private ObservableCollection<NotificationSetting> _notificationSettings = new ObservableCollection<NotificationSetting>();
        private NotificationSettings _settings;
        /// <summary>
        /// Taken from the user settings' Id and used both to read and to save.
        /// </summary>
        private Guid _accountId;
        private bool _enabled;
        private bool _loading;

        public NotificationSettingsViewModel(IConnectionService connectionService,
            INavigationService navigationService,
            IDialogService dialogService,
            IUserSettingsDataService userSettingsDataService)
            : base(connectionService, navigationService, dialogService)
        {
            _userSettingsDataService = userSettingsDataService;
        }

        public ObservableCollection<NotificationSetting> NotificationSettings
        {
            get => _notificationSettings;
            set
            {
                _notificationSettings = value;
                OnPropertyChanged(nameof(NotificationSettings));
            }
        }

        /// <summary>
        /// The master switch: notifications as a whole.
        /// </summary>
        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                OnPropertyChanged(nameof(Enabled));
                // Nothing is saved before _settings is loaded, and nothing is saved while loading
                // assigns the server value.
                if (_settings != null && !_loading)
                {
                    _settings.Enabled = value;
                    Save();
                }
            }
        }

        public override async Task InitializeAsync(object data)
        {
            IsBusy = true;
            _loading = true;
            var userSettings = await _userSettingsDataService.GetUserSettingsAsync();
            _accountId = userSettings.Id;
            // The account id must be fetched first, because it keys the notification settings
            // request.
            _settings = await _userSettingsDataService.GetNotificationSettings(_accountId);

            Enabled = _settings.Enabled;
            // Each row's name comes from nameof, so renaming a NotificationSettings property keeps
            // the reflection in OnSettingChanged matching.
            NotificationSettings = new ObservableCollection<NotificationSetting>
            {
                CreateSetting(nameof(Models.NotificationSettings.BookingConfirmationEmail), "Booking confirmation email", _settings.BookingConfirmationEmail),
                CreateSetting(nameof(Models.NotificationSettings.ConfirmPairingPush), "Pairing confirmation", _settings.ConfirmPairingPush),
                CreateSetting(nameof(Models.NotificationSettings.DriverAssignedPush), "Driver assigned", _settings.DriverAssignedPush),
                CreateSetting(nameof(Models.NotificationSettings.DriverBailedPush), "Driver cancelled", _settings.DriverBailedPush),
                CreateSetting(nameof(Models.NotificationSettings.NearbyTaxiPush), "Nearby taxi", _settings.NearbyTaxiPush),
                CreateSetting(nameof(Models.NotificationSettings.VehicleAtPickupPush), "Vehicle at pickup", _settings.VehicleAtPickupPush),
                CreateSetting(nameof(Models.NotificationSettings.NoShowPush), "No show", _settings.NoShowPush),
                CreateSetting(nameof(Models.NotificationSettings.PaymentConfirmationPush), "Payment confirmation", _settings.PaymentConfirmationPush),
                CreateSetting(nameof(Models.NotificationSettings.ReceiptEmail), "Receipt email", _settings.ReceiptEmail),
                CreateSetting(nameof(Models.NotificationSettings.PromotionUnlockedEmail), "Promotion unlocked email", _settings.PromotionUnlockedEmail),
                CreateSetting(nameof(Models.NotificationSettings.PromotionUnlockedPush), "Promotion unlocked", _settings.PromotionUnlockedPush),
            };
            // Cleared only after every row exists, so the rows' initial values cause no saves.
            _loading = false;
            IsBusy = false;
        }

        /// <summary>
        /// A null flag gives a row with IsEnabled false and Value false; if NoShowPush is null, its
        /// row shows off and changes to it are never saved. The handler is attached after the
        /// initializer sets Value, so that first value raises no event.
        /// </summary>
        private NotificationSetting CreateSetting(string name, string display, bool? value)
        {
            var setting = new NotificationSetting
            {
                Name = name,
                Display = display,
                IsEnabled = value.HasValue,
                Value = value ?? false
            };
            setting.PropertyChanged += OnSettingChanged;
            return setting;
        }

        private void OnSettingChanged(object sender, PropertyChangedEventArgs e)
        {
            var setting = (NotificationSetting)sender;
            // Only changes to Value count. Rows the company does not offer (IsEnabled false) and
            // changes made during loading are dropped.
            if (_loading || e.PropertyName != nameof(NotificationSetting.Value) || !setting.IsEnabled)
            {
                return;
            }

            // Looks up the property named by Name and sets it on the shared _settings, boxing the
            // value as bool? to match the nullable flags. GetProperty returns null for an unknown
            // name, so Name must be a real property.
            typeof(NotificationSettings).GetProperty(setting.Name).SetValue(_settings, (bool?)setting.Value);
            Save();
        }

        /// <summary>
        /// Fire-and-forget: each change sends the whole _settings at once without waiting for
        /// earlier saves. Any failure shows one dialog, and the change stays on screen.
        /// </summary>
        private async void Save()
        {
            try
            {
                await _userSettingsDataService.UpdateUserNotificationSettings(_accountId, _settings);
            }
            catch (Exception)
            {
                await DialogService.ShowDialog("Your notification settings could not be saved. Please try again later.", "Notifications", "OK");
            }
        }
    }

    /// <summary>
    /// One row of the notification list: Name is the NotificationSettings flag it stands for.
    /// </summary>
    public class NotificationSetting : INotifyPropertyChanged
    {
        private bool _value;

        /// <summary>
        /// Raised only for Value. Name, Display and IsEnabled are set once, when the row is
        /// created.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }

        public string Display { get; set; }

        public bool IsEnabled { get; set; }

        public bool Value
        {
            get => _value;
            set
            {
                // A switch writes its value back when its cell is built; only a change is saved.
                if (_value == value)
                    return;
                _value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }
    }
}
