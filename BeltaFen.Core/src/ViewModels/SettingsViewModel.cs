/*
 * Builds the grouped settings screen for the signed-in user and keeps it in step with the editors
 * it opens. LoadSettings reads user, payment, vehicle, address and system data from the injected
 * services and turns it into a "Personal Information" group and a "Preferences" group of
 * SettingsItem rows. Tapping a row that is not a switch navigates to that row's ViewModelToLoad,
 * passing the row itself. When the page disappears, switch rows are written back to the settings
 * service. Messages from the editor view models either reload the list or clear the session after
 * a password change, and display orientation drives ShowMenuIcon.
 */
namespace BeltaFen.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using BeltaFen.Core.Constants;
    using BeltaFen.Core.Contracts.Services.Data;
    using BeltaFen.Core.Contracts.Services.General;
    using BeltaFen.Core.Enumerations;
    using BeltaFen.Core.Models;
    using BeltaFen.Core.ViewModels.Base;
    using BeltaFen.Core.Views;

    public class SettingsViewModel : ViewModelBase
    {
        private bool _showMenuIcon;
        /// <summary>
        /// Holds the two groups built by LoadSettings; it stays null until the first load succeeds,
        /// which is why OnDisappearing falls back to an empty list.
        /// </summary>
        private List<ListViewGrouping<SettingsItem>> _settings;
        readonly IAddressService _addressService;
        private List<Address> _otherAdresses = new List<Address>();
        readonly IUserSettingsDataService _userSettingsDataService;
        readonly ISettingsService _settingsService;
        readonly ISystemSettingsDataService _systemSettingsDataService;
        readonly IVehicleDataService _vehicleDataService;
        readonly IPaymentSettingsService _paymentSettingsService;

        public SettingsViewModel(
            IConnectionService connectionService,
            INavigationService navigationService,
            IDialogService dialogService,
            IAddressService addressService,
            IPaymentSettingsService paymentSettingsService,
            ISettingsService settingsService,
            ISystemSettingsDataService systemSettingsDataService,
            IVehicleDataService vehicleDataService,
            IUserSettingsDataService userSettingsDataService)
            : base(connectionService, navigationService, dialogService)
        {
            // The handler is subscribed first and then called once with nulls, so ShowMenuIcon has
            // a value before any display change; a null event argument makes the handler read
            // DeviceDisplay.MainDisplayInfo directly.
            DeviceDisplay.MainDisplayInfoChanged += OnMainDisplayInfoChanged;
            OnMainDisplayInfoChanged(null, null);
            _addressService = addressService;
            _userSettingsDataService = userSettingsDataService;
            _settingsService = settingsService;
            _systemSettingsDataService = systemSettingsDataService;
            _vehicleDataService = vehicleDataService;
            _paymentSettingsService = paymentSettingsService;
        }

        /// <summary>
        /// A new Command is created on every read of the property; it carries no state, so each
        /// instance behaves the same.
        /// </summary>
        public ICommand DisappearingCommand => new Command(OnDisappearing);

        /// <summary>
        /// Persists switch rows only when the page goes away, not on each toggle. Rows that are not
        /// switches are skipped, and only a switch named "CreditCardWarning" is mapped, so any
        /// other switch name is ignored.
        /// </summary>
        private void OnDisappearing(object obj)
        {
            foreach (var group in Settings ?? new List<ListViewGrouping<SettingsItem>>())
            {
                // ToList enumerates the group's items into a separate list before they are read.
                foreach (var item in group.ToList())
                {
                    if (item.SettingDisplayType == SettingDisplayType.Switch)
                    {

                        switch (item.SettingName)
                        {
                            case "CreditCardWarning":
                                _settingsService.WarnAboutCreditCard = item.SwitchValue;
                                break;
                        }
                    }
                }
            }
        }

        public ICommand SettingItemTappedCommand => new Command(OnSettingItemTapped);

        /// <summary>
        /// Runs as async void because Command invokes it without awaiting. The parameter is
        /// expected to be ItemTappedEventArgs whose Item is a SettingsItem.
        /// </summary>
        private async void OnSettingItemTapped(object settingItemTappedEventArgs)
        {
            var setting = (settingItemTappedEventArgs as ItemTappedEventArgs)?.Item as SettingsItem;

            if (setting.SettingDisplayType == SettingDisplayType.Switch) //It's switch we need to do something on the switched. 
            {
                return;
            }

            // Rows built without a ViewModelToLoad, such as the credit card warning switch, leave
            // this null, and the tap then does nothing.
            Type viewModelToLoad = setting?.ViewModelToLoad;

            if (viewModelToLoad != null)
            {
                // The tapped row is handed over as navigation data, so the editor receives its
                // SettingType, Value, Values and range fields.
                await NavigationService.NavigateToAsync(viewModelToLoad, setting);

            }

        }

        /// <summary>
        /// The setter raises PropertyChanged so the bound grouped list redraws when LoadSettings
        /// assigns a new list.
        /// </summary>
        public List<ListViewGrouping<SettingsItem>> Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                OnPropertyChanged(nameof(Settings));
            }
        }
        /// <summary>
        /// Each fetch is awaited in turn. These first awaits sit outside the try block below, so a
        /// failure in any of them propagates to the caller instead of being written to the console.
        /// </summary>
        private async Task LoadSettings()
        {
            var refData = await _systemSettingsDataService.GetReferenceSettingsAsync();
            
            var userSettings = await _userSettingsDataService.GetUserSettingsAsync();
            var paymentSettings = await _paymentSettingsService.GetPaymentSettingsAsync();
            await _systemSettingsDataService.GetServerSettingsAsync();
            var vehicleTypes = await _vehicleDataService.GetVehicleTypesAsync();
            List<Address> addresses = await _addressService.GetFavoriteAddresses();
            // The preferred vehicle may be missing from the list; the vehicle item then shows no
            // name and the default passenger range.
            var userPrefVehicle = vehicleTypes.Where(vt => vt.ReferenceDataVehicleId == userSettings.Settings.VehicleTypeId).FirstOrDefault() ?? new VehicleType();
            // The system "DefaultTipPercentage" value is used only when the user has no
            // DefaultTipPercent of their own.
            var defaultTipPercent = await _systemSettingsDataService.GetSettingValueAsync<int>("DefaultTipPercentage");
            var vehicles = refData.VehiclesList;
            var chargeTypes = new List<SystemSetting>();
            // A user with no stored charge type is treated as paying in the car.
            var chargeTypeId = userSettings.Settings.ChargeTypeId.HasValue ? userSettings.Settings.ChargeTypeId.Value : ChargeTypes.PaymentInCar.Id.Value;
           
            // The list of choices offered to the payment editor is built in this order: Account,
            // CardOnFile, PaymentInCar. Each one is added only when the payment settings allow it,
            // so the list can be empty.
            if (paymentSettings.IsChargeAccountPaymentEnabled)
            {
                chargeTypes.Add(new SystemSetting() { Id = ChargeTypes.Account.Id.Value, Display = ChargeTypes.Account.Display });
            }

            // CardOnFile is offered when IsPayInTaxiEnabled is set.
            if (paymentSettings.IsPayInTaxiEnabled)
            {
                chargeTypes.Add(new SystemSetting() { Id = ChargeTypes.CardOnFile.Id.Value, Display = ChargeTypes.CardOnFile.Display });
            }



            // Paying in the car is offered unless out-of-app payment is disabled for All or for
            // AppOnly.
            if (paymentSettings.IsPaymentOutOfAppDisabled != OutOfAppPaymentDisabled.All &&
                paymentSettings.IsPaymentOutOfAppDisabled != OutOfAppPaymentDisabled.AppOnly)
            {
                chargeTypes.Add(new SystemSetting() { Id = ChargeTypes.PaymentInCar.Id.Value, Display = ChargeTypes.PaymentInCar.Display });
            }
            // Assigns an icon to each favourite address. The work id is tested first, so an
            // address that is both home and work gets "city", and any other address gets "map".
            addresses.ForEach(a => a.Icon = a.Id == userSettings.WorkAddressId ? "city" : a.Id == userSettings.HomeAddressId ? "home" : "map");

            // Exceptions raised while building the rows or while fetching notification settings
            // are only written to the console; Settings then keeps its previous groups, or stays
            // null on the first load.
            try
            {
                // Every row here opens EditSettingViewModel except Addresses, which opens
                // AddressListViewModel with the favourite address list as its Value. Email is
                // lowercased for both display and value. A phone that parses as a number is
                // displayed masked, for example "5551234567" becomes "(555) 123-4567", while Value
                // keeps the stored string. The confirmation note shows the date as "MMMM dd yyyy",
                // or "never" when there is no date.
                var personalInfo = new ListViewGrouping<SettingsItem>(
                       "Personal Information", "")
                        {
                         new SettingsItem { SettingName = "Name",
                              Icon = "user",
                              SettingDisplayType = SettingDisplayType.Detail,
                               Text = userSettings.Settings.Name,
                              Detail = $"{"Joined " + userSettings.CreatedDate.ToString("MMMM yyyy")}",
                              Required = true,
                              ViewModelToLoad = typeof(EditSettingViewModel),
                              Note = $"Joined {userSettings.CreatedDate.ToString("MMMM yyyy")}",
                              KeyBoard = Keyboard.Text,
                              SettingType = SettingType.Name,
                              Value = userSettings.Settings.Name,
                         },
                          new SettingsItem { SettingName = "Email",
                              Icon = "at",
                              SettingDisplayType = SettingDisplayType.Standard,
                               Text = userSettings.Email.ToLower(),
                              Detail = "",
                              Required = true,
                              ViewModelToLoad = typeof(EditSettingViewModel),
                              Note = $"Last confirmed {(userSettings.LastConfirmationDate.HasValue ? "on " + userSettings.LastConfirmationDate.Value.ToString("MMMM dd yyyy") : "never")}",
                              KeyBoard = Keyboard.Email,
                              SettingType = SettingType.Email,
                              Value = userSettings.Email.ToLower(),
                         },
                                                    new SettingsItem { SettingName = "Phone",
                              Icon = "mobile-alt",
                              SettingDisplayType = SettingDisplayType.Standard,
                               // A phone that is not all digits is shown as stored.
                               Text = double.TryParse(userSettings.Phone, out var phone) ? string.Format(
        "{0:(###) ###-####}",
        phone) : userSettings.Phone,
                              Detail = "",
                              Required = true,
                              ViewModelToLoad = typeof(EditSettingViewModel),
KeyBoard = Keyboard.Telephone,
                              Note = $"Last confirmed {(userSettings.LastConfirmationDate.HasValue ? "on " + userSettings.LastConfirmationDate.Value.ToString("MMMM dd yyyy") : "never")}",
                              SettingType = SettingType.PhoneNumber,
                              Value = userSettings.Phone,
                         },
                          new SettingsItem { SettingName = "Change Password",
                              Icon = "key",
                              SettingDisplayType = SettingDisplayType.Standard,
                               Text = "Change Password",
                              Required = false,
                              Detail = "",
KeyBoard = Keyboard.Text,
                              ViewModelToLoad = typeof(EditSettingViewModel),
                              SettingType = SettingType.Password

                         },
                         new SettingsItem { SettingName = "Addresses",
                              Icon = "address-card",
                              SettingDisplayType = SettingDisplayType.Standard,
                               Text = $"({addresses.Count}) Locations",
                              Detail = "",
                              Required = true,
                              ViewModelToLoad = typeof(AddressListViewModel),
                              Note = "",
                              KeyBoard = Keyboard.Text,
                              SettingType = SettingType.Address,
                              Value = addresses,

                         },}
                        ;
               // Charge type ids 3 and 7 get a card icon, 1 and 6 a cash icon, and all others an
               // invoice icon. The tip row's Value is a string with a trailing "%", for example
               // "15%". The vehicle row allows 1 to MaxNumberPassengers, falling back to 10 when
               // that is 0. This includes the blank VehicleType used when the preferred vehicle is
               // not found, so its detail then reads "1-10 passengers".
               var preferences = new ListViewGrouping<SettingsItem>("Preferences", "")
               {
                    new SettingsItem { SettingName = "ChargeTypeId",Icon= chargeTypeId == 3 || chargeTypeId == 7 ?"credit-card": chargeTypeId == 1 || chargeTypeId == 6 ?"money-bill-alt":"file-invoice-dollar" ,SettingDisplayType=SettingDisplayType.Detail, Text="Default "+PaymentTypeConstants.LookUpValues[chargeTypeId], Detail=GetChargeTypeText(chargeTypeId), Required=true, ViewModelToLoad=typeof(EditPaymentSettingViewModel), Note="",
                   KeyBoard=Keyboard.Text,SettingType=SettingType.ChargeType,Value=chargeTypeId,Values=chargeTypes},
                  new  SettingsItem { SettingName = "DefaultTipPercent",Icon="hand-holding-usd",SettingDisplayType=SettingDisplayType.Detail, Text=$"Default tip amount: {(userSettings.DefaultTipPercent.HasValue ? userSettings.DefaultTipPercent : defaultTipPercent )}%", Detail="This amount will be added to your bill. Use 0 for nothing.", Required=true, ViewModelToLoad=typeof(EditSettingViewModel), Note="",
                   KeyBoard=Keyboard.Numeric,SettingType=SettingType.Tip,Value=$"{(userSettings.DefaultTipPercent.HasValue ? userSettings.DefaultTipPercent : defaultTipPercent )}%"},

                    new SettingsItem { SettingName = "VehicleTypeId",Icon="taxi",SettingDisplayType=SettingDisplayType.Detail, Text=$"{userPrefVehicle.Name}"+$" Passengers: {userSettings.Settings.Passengers}", Detail=$"1-{ (userPrefVehicle.MaxNumberPassengers!=0?userPrefVehicle.MaxNumberPassengers:10)} passengers"+ ( userPrefVehicle.IsWheelchairAccessible ?" Wheelchair Accessible":""), Required=true, ViewModelToLoad=typeof(EditSettingViewModel), Note="",
                   KeyBoard=Keyboard.Text,SettingType=SettingType.VehicleType,Value=userSettings.Settings.VehicleTypeId, Values=vehicles,MinValue=1,MaxValue=userPrefVehicle.MaxNumberPassengers != 0 ? userPrefVehicle.MaxNumberPassengers : 10,
                   }
               };
                // The notifications row is appended after the three fixed preferences, and only
                // when the system notification settings are enabled.
                var sytemNotificationSettings = await _systemSettingsDataService.GetNotificationSettings();
                if (sytemNotificationSettings.Enabled)
                {
                    preferences.Add(
                       new SettingsItem
                       {
                           SettingName = "Notification",
                           Icon = "bullhorn",
                           SettingDisplayType = SettingDisplayType.Standard,
                           Text = "Notifications",
                           Detail = "",
                           Required = true,
                           ViewModelToLoad = typeof(NotificationSettingsViewModel),
                           Note = "",
                           KeyBoard = Keyboard.Text,
                           SettingType = SettingType.Notifications,
                           Value = null,
                       });
                }

                // The warning switch is appended last. Its SettingName must stay
                // "CreditCardWarning", because OnDisappearing matches on that exact string to
                // write SwitchValue back to the settings service. It has no ViewModelToLoad, so
                // tapping it does nothing.
                if (paymentSettings.AllowUsersToOptOutOfCardOnFileConfirmation)
                {
                    preferences.Add(
                     new SettingsItem
                     {
                         SettingName = "CreditCardWarning",
                         Icon = "exclamation-triangle",
                         SettingDisplayType = SettingDisplayType.Switch,

                         Text = "Credit Card Warning",
                         Detail = "Warn about credit card confirmation.",
                         Required = true,

                         Note = "Warn about credit card confirmation.",
                         KeyBoard = Keyboard.Text,
                         SettingType = SettingType.CreditCardWarning,
                         Value = _settingsService.WarnAboutCreditCard,
                         SwitchValue = _settingsService.WarnAboutCreditCard
                     });
                }
                // Assigning through the property replaces both groups at once and raises
                // PropertyChanged.
                Settings = new List<ListViewGrouping<SettingsItem>>
                {
                    personalInfo,

                     preferences
                };

                OnPropertyChanged(nameof(Settings));
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
            }
        }

        /// <summary>
        /// Fetches the user settings again and waits for them synchronously through
        /// Task.Run(...).Result, then builds the detail sentence for a charge type. Ids 1 and 6
        /// mean paying the driver. Ids 3 and 7 show the default card, for example "... with card
        /// ending with 4242", or " - No card on file". Id 2 names the account number, and any other
        /// id yields "Please pay driver.".
        /// </summary>
        private string GetChargeTypeText(int? chargeTypeId)
        {
            var userSettings = Task.Run(() => _userSettingsDataService.GetUserSettingsAsync()).Result;
            // LoadSettings always passes a resolved int, so this branch is reached only by other
            // callers passing null.
            if (chargeTypeId == null)
            {
                return "Pay in car";
            }

            switch (chargeTypeId)
            {
                case 1:
                case 6:
                    return $"{PaymentTypeConstants.LookUpValues[chargeTypeId.Value]} will be done with driver";
                case 3:
                case 7:
                    return $"{PaymentTypeConstants.LookUpValues[chargeTypeId.Value]}{(userSettings.DefaultCreditCard!=null? " with card ending with " + userSettings.DefaultCreditCard.Last4Digits : " - No card on file")}"  ;
                
                case 2:
                    return $"{PaymentTypeConstants.LookUpValues[chargeTypeId.Value]} will be billed to account {userSettings.Settings.AccountNumber}.";
                default:
                    return "Please pay driver.";
            }
        }

        /// <summary>
        /// This property determines if the  menu icon
        /// should be shown on each content page
        /// </summary>
        public bool ShowMenuIcon
        {
            get { return _showMenuIcon; }
            set
            {
                _showMenuIcon = value;
                OnPropertyChanged(nameof(ShowMenuIcon));
            }
        }

        /// <summary>
        /// Because the phone test appears on both sides of the OR, the result depends only on
        /// orientation. For example, a tablet in landscape hides the icon, and a phone in portrait
        /// shows it.
        /// </summary>
        private void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            DisplayInfo mainDisplayInfo = e == null ? DeviceDisplay.MainDisplayInfo : e.DisplayInfo;
            bool isPhone = DeviceInfo.Idiom == DeviceIdiom.Phone;
            bool isPortrait = mainDisplayInfo.Orientation == DisplayOrientation.Portrait;

            if ((isPhone && isPortrait) || (!isPhone && isPortrait))
            {
                ShowMenuIcon = true;
            }
            else
            {
                ShowMenuIcon = false;
            }
        }

        /// <summary>
        /// This property returns the current application instance
        /// </summary>
        protected Application CurrentApplication => Application.Current;

        /// <summary>
        /// This command will open the main menu
        /// </summary>
        public ICommand OpenMenuCommand => new Command(OnOpenMenu);

        /// <summary>
        /// This method will open the main menu
        /// </summary>
        private void OnOpenMenu()
        {
            // Get the current main page
            var mainPage = CurrentApplication.MainPage as MainView;

            // Check if it is a menu page
            if (mainPage != null)
                mainPage.IsPresented = true;
        }

        /// <summary>
        /// Subscriptions are keyed by sender type, so each of the four editor types that can send
        /// "UserSettingsChanged" needs its own registration. The method returns a completed task so
        /// it can join the Task.WhenAll in InitializeAsync.
        /// </summary>
        public Task InitializeMessenger()
        {
            MessagingCenter.Subscribe(this, "UserSettingsChanged", (EditSettingViewModel sender) =>
            {
                OnUserSettingsChangedReceived();
            });
            MessagingCenter.Subscribe(this, "UserSettingsChanged", (EditPaymentSettingViewModel sender) =>
            {
                OnUserSettingsChangedReceived();
            });
            MessagingCenter.Subscribe(this, "UserSettingsChanged", (EditAddressViewModel sender) =>
            {
                OnUserSettingsChangedReceived();
            });
            MessagingCenter.Subscribe(this, "UserSettingsChanged", (AddressListViewModel sender) =>
            {
                OnUserSettingsChangedReceived();
            });
            MessagingCenter.Subscribe(this, "PasswordChanged", (EditSettingViewModel sender) =>
            {
                OnPasswordChangedReceived();
            });

            return Task.CompletedTask;
        }


        /// <summary>
        /// Clears the stored session id, user id and user name before sending the user to login.
        /// The navigation is not awaited, so this method returns before the login page is shown.
        /// </summary>
        private void OnPasswordChangedReceived()
        {
            _settingsService.SessionIdSetting = null;
            _settingsService.UserIdSetting = null;
            _settingsService.UserNameSetting = null;

            NavigationService.NavigateToAsync<LoginViewModel>();
        }

        /// <summary>
        /// Blocks the calling thread for 500 ms, then queues LoadSettings on the main thread,
        /// because the reload assigns Settings, which is bound to the UI.
        /// </summary>
        private async void OnUserSettingsChangedReceived()
        {
            System.Threading.Thread.Sleep(500);
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadSettings();
            });
        }

        /// <summary>
        /// Shows the loading page while the user settings, the favourite addresses, the settings
        /// list and the subscriptions run together. If any of these tasks fails, the await throws
        /// after the loading page is hidden.
        /// </summary>
        public override async Task InitializeAsync(object data)
        {
            // The loading page is initialised before it is shown; the finally block hides it
            // whether the tasks succeed or fail.
            DependencyService.Get<ILoadingPageService>().InitLoadingPage(new LoadingPage());
            DependencyService.Get<ILoadingPageService>().ShowLoadingPage();
            try
            {
                // All four tasks start as the array is built and run together. User settings and
                // favourite addresses are therefore fetched here and again inside LoadSettings;
                // only LoadSettings fills the list.
                await Task.WhenAll(
                    new Task[]
                    {
                        _userSettingsDataService.GetUserSettingsAsync(),
                        _addressService.GetFavoriteAddresses(),
                        LoadSettings(),

                        InitializeMessenger()
                    });
            }
            finally
            {
                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
            }
        }
    }
}
