/*
 * Edits one user setting, passed in as a SettingsItem, and saves it. InitializeAsync stores the
 * item, starts SetupSettingView without awaiting it, and then attaches validation rules.
 * SetupSettingView loads reference data and uses SettingType to choose the controls: a vehicle
 * picker with a passenger slider, password fields, a tip picker or a text entry. OnSave validates
 * first. A credit card warning only sets a local flag and a password change calls the
 * authentication service. Every other type reads the current user settings, copies them into a
 * SaveBookingSettingsRequest, overwrites the one property named by Setting.SettingName and saves
 * the request. The outcome is sent through MessagingCenter and usually ends with navigation back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Akavache;
using PhoneNumbers;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Views;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    public class EditSettingViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// The item being edited. Its SettingType chooses the branches in setup, validation and
        /// save, and its SettingName names the request property that a save overwrites. It is set
        /// only through InitializeAsync.
        /// </summary>
        private SettingsItem _setting;
        private IUserSettingsDataService _userSettingsDataService;
        /// <summary>
        /// Holds the edited value as a string for every setting type except Password. It is created
        /// in the constructor, so bindings and AddValidations never see it as null.
        /// </summary>
        private Validations.ValidatableObject<string> _settingValue;
        private ISystemSettingsDataService _systemSettingsDataService;
        private IVehicleDataService _vehicleDataService;
        private IAuthenticationService _authenticationService;
        private ISettingsService _settingsService;
        // Properties

        private bool _showEntry;
        private bool _showPicker;
        private bool _showPhoneWarning;

        private bool _isValid;

        public bool ShowPhoneWarning
        {
            get => _showPhoneWarning;
            set
            {
                _showPhoneWarning = value;
                OnPropertyChanged(nameof(ShowPhoneWarning));
                OnPropertyChanged(nameof(ShowWarning));
            }
        }

        /// <summary>
        /// This is computed and has no setter, so the ShowPasswordEntry and ShowPhoneWarning
        /// setters both raise its change notification to keep the binding current.
        /// </summary>
        public bool ShowWarning => ShowPasswordEntry || ShowPhoneWarning;

        public bool ShowEntry
        {
            get => _showEntry;
            set
            {
                _showEntry = value;
                OnPropertyChanged(nameof(ShowEntry));
            }
        }

        public bool ShowPasswordEntry
        {
            get => _showPasswordEntry;
            set
            {
                _showPasswordEntry = value;
                OnPropertyChanged(nameof(ShowPasswordEntry));
                OnPropertyChanged(nameof(ShowWarning));
            }
        }

        public bool ShowPicker
        {
            get => _showPicker;
            set
            {
                _showPicker = value;
                OnPropertyChanged(nameof(ShowPicker));
            }
        }

        public bool ShowNumOfPass
        {
            get => _showNumOfPass;
            set
            {
                _showNumOfPass = value;
                OnPropertyChanged(nameof(ShowNumOfPass));
            }
        }

        public bool IsValid
        {
            get => _isValid;
            set
            {
                _isValid = value;
                OnPropertyChanged(nameof(IsValid));
            }
        }

        public Validations.ValidatableObject<string> SettingValue
        {
            get => _settingValue;
            set
            {
                _settingValue = value;
                OnPropertyChanged(nameof(SettingValue));
            }
        }

        public string KeyBoardType { get; set; }

        public SettingsItem Setting
        {
            get => _setting;
            private set
            {
                _setting = value;
                OnPropertyChanged(nameof(Setting));
            }
        }

        private Validations.ValidatableObject<string> _oldPassword;

        public Validations.ValidatableObject<string> OldPassword
        {
            get => _oldPassword;
            set
            {
                _oldPassword = value;
                OnPropertyChanged(nameof(OldPassword));
            }
        }

        private Validations.ValidatableObject<string> _password;

        public Validations.ValidatableObject<string> Password
        {
            get => _password;
            set
            {
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        private Validations.ValidatableObject<string> _confirmPassword;

        public Validations.ValidatableObject<string> ConfirmPassword
        {
            get => _confirmPassword;
            set
            {
                _confirmPassword = value;
                OnPropertyChanged(nameof(ConfirmPassword));
            }
        }

        /// <summary>
        /// This is the icon shown until SetupSettingView copies Setting.Icon over it. It stays in
        /// place if setup fails.
        /// </summary>
        private string _icon = "question-circle";

        public string Icon
        {
            get => _icon;
            set
            {
                _icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        private string _note;

        public string Note
        {
            get => _note;
            set
            {
                _note = value;
                OnPropertyChanged(nameof(Note));
            }
        }

        private List<SystemSetting> _values;

        public List<SystemSetting> Values
        {
            get => _values;
            set
            {
                _values = value;
                OnPropertyChanged(nameof(Values));
            }
        }

        private List<string> _stringValues;

        public List<string> StringValues
        {
            get => _stringValues;
            set
            {
                _stringValues = value;
                OnPropertyChanged(nameof(StringValues));
            }
        }

        private double _rangeValue;
        private ReferenceSettingsDataResponse _refDataSetting;
        /// <summary>
        /// Filled only for a VehicleType setting. OnValueSelected and OnSave read it only in their
        /// VehicleType branches, where it maps a picker name back to a vehicle type.
        /// </summary>
        private List<VehicleType> _vehicleTypes;
        private string _valueTitle;

        public double RangeValue
        {
            get => _rangeValue;
            set
            {
                _rangeValue = value;
                OnPropertyChanged(nameof(RangeValue));
            }
        }

        public string ValueTitle
        {
            get => _valueTitle;
            set
            {
                _valueTitle = value;
                OnPropertyChanged(nameof(ValueTitle));
            }
        }

        /// <summary>
        /// This is the slider maximum until setup copies Setting.MaxValue or a selected vehicle
        /// type with a positive passenger limit replaces it.
        /// </summary>
        private double _maxValue = 4;

        public double MaxValue
        {
            get => _maxValue;
            set
            {
                _maxValue = value;
                OnPropertyChanged(nameof(MaxValue));
            }
        }

        private bool _showPasswordEntry;

        private bool _showPasswordWarning;

        private bool _showNumOfPass;
        // Constructor

        public EditSettingViewModel(IConnectionService connectionService, INavigationService navigationService,
            ISettingsService settingsService, IDialogService dialogService,
            IUserSettingsDataService userSettingsDataService,
            ISystemSettingsDataService systemSettingsDataService, IVehicleDataService vehicleDataService,
            IAuthenticationService authenticationService)
            : base(connectionService, navigationService, dialogService)
        {
            _userSettingsDataService = userSettingsDataService;
            _systemSettingsDataService = systemSettingsDataService;
            _vehicleDataService = vehicleDataService;
            _authenticationService = authenticationService;
            _settingsService = settingsService;
            // The three password objects are created together with the setting value, so the
            // fields that a given setting type hides are still non-null for bindings and for the
            // validators.
            _settingValue = new Validations.ValidatableObject<string>();

            _oldPassword = new Validations.ValidatableObject<string>();
            _password = new Validations.ValidatableObject<string>();
            _confirmPassword = new Validations.ValidatableObject<string>();
        }

        /// <summary>
        /// Runs as async void from InitializeAsync, so AddValidations runs before this method
        /// finishes. A failure while loading is shown here and leaves the page.
        /// </summary>
        private async void SetupSettingView()
        {
            // All visibility flags are cleared first, so only the branch chosen below turns its
            // controls on.
            ShowEntry = false;
            ShowPicker = false;
            ShowPasswordEntry = false;
            ShowNumOfPass = false;

            try
            {
                // This is fetched for every setting type. If it fails, the catch block below shows
                // the load error and navigates back before any branch runs.
                _refDataSetting = await _systemSettingsDataService.GetReferenceSettingsAsync();

                if (Setting.SettingType == SettingType.VehicleType)
                {
                    _vehicleTypes = await _vehicleDataService.GetVehicleTypesAsync();
                    int vehicleTypeId = 0;
                    // If the value does not parse, vehicleTypeId stays 0 and the lookup below
                    // compares against id 0. With no match, SettingValue becomes null and no vehicle
                    // is preselected.
                    int.TryParse(Setting.Value.ToString(), out vehicleTypeId);
                    // The stored setting value is matched against ReferenceDataVehicleId.
                    var vehicleType = _vehicleTypes.Where(vt => vt.ReferenceDataVehicleId == vehicleTypeId)
                        .FirstOrDefault();

                    // A vehicle setting shows both the picker and the passenger-count slider.
                    ShowPicker = true;
                    ShowNumOfPass = true;

                    Values = Setting.Values;
                    ValueTitle = Setting.Text;
                    MaxValue = Setting.MaxValue;

                    // The picker lists vehicle names, and OnValueSelected and OnSave find the
                    // vehicle type by that name. When two types share a name, FirstOrDefault
                    // always picks the first one.
                    StringValues = _vehicleTypes
                        .Select(vt => vt.Name).ToList();
                    RangeValue = Setting.RangeValue;
                    SettingValue.Value = vehicleType?.Name;
                }
                else if (Setting.SettingType == SettingType.Password)
                {
                    ShowPasswordEntry = true;
                }
                else if (Setting.SettingType == SettingType.Tip)
                {
                    ShowPicker = true;
                    // The tip choices are fixed strings. OnSave removes the "%" and parses the
                    // rest, so "15%" is saved as 15.
                    ValueTitle = "Default tip";
                    StringValues = new List<string>()
                    {
                        "0%", "5%", "8%", "10%", "12%", "15%", "18%", "20%", "25%", "30%"
                    };
                    SettingValue.Value = Setting.Value.ToString();
                }
                else if (Setting.SettingType == SettingType.Text)
                {
                    ShowEntry = true;
                    // Text settings cast the value directly. A null value gives a null string, but
                    // a value of any other type throws InvalidCastException, which the catch below
                    // turns into the load error.
                    SettingValue.Value = (string)Setting.Value;
                }
                else
                {
                    // Every other type, including Email and PhoneNumber, is edited as text through
                    // ToString. A null Setting.Value throws here and leads to the load error.
                    ShowEntry = true;
                    SettingValue.Value = Setting.Value.ToString();
                }

                // This is a separate check after the branch chain, so a phone number gets the text
                // entry from the else branch and the warning as well.
                if (Setting.SettingType == SettingType.PhoneNumber ) {
                    ShowPhoneWarning = true;
                }
            
                // These are copied only after a branch has succeeded, so a failed load leaves the
                // default icon and an empty note.
                Icon = Setting.Icon;
                Note = Setting.Note;
            }
            catch (Exception)
            {
                // Without the reference data or vehicle types there is nothing to edit.
                await DialogService.ShowDialog("An error occured loading your setting. Please try again or contact support.", "Load Error", "OK");
                await NavigationService.NavigateBackAsync();
            }
        }

        /// <summary>
        /// Each read of these properties builds a new Command. The validate commands run the same
        /// checks that OnSave uses, so errors can show before saving.
        /// </summary>
        public ICommand ValidateSettingCommand => new Command(() => OnValidateSetting());
        public ICommand ValidateOldPasswordCommand => new Command(() => OnValidateOldPassword());
        public ICommand ValidatePasswordCommand => new Command(() => OnValidatePassword());
        public ICommand ValidateConfirmPasswordCommand => new Command(() => OnValidateConfirmPassword());
        /// <summary>
        /// Clearing only empties the value. The required rule, if one is attached, reports it on
        /// the next validation.
        /// </summary>
        public ICommand ClearValueCommand => new Command(OnClearSetting);
        public ICommand SaveCommand => new Command(OnSave);
        public ICommand SelectedValueCommand => new Command(OnValueSelected);

        /// <summary>
        /// Runs when the picker selection changes, and only for vehicle settings. The newly
        /// selected name is looked up in _vehicleTypes, and a name with no match changes nothing.
        /// </summary>
        private void OnValueSelected()
        {
            if (Setting.SettingType == SettingType.VehicleType)
            {
                System.Console.WriteLine("New value is " + SettingValue.Value);
                var vehicleType = _vehicleTypes.Where(vt => vt.Name == _settingValue.Value)
                    .FirstOrDefault();

                if (vehicleType != null)
                {
                    // Only a positive passenger limit replaces the slider maximum. For example, a
                    // type with limit 6 sets MaxValue to 6, while a limit of 0 keeps the previous
                    // maximum.
                    if (vehicleType.MaxNumberPassengers > 0)
                    {
                        MaxValue = vehicleType.MaxNumberPassengers;
                    }

                    // The slider goes back to the setting's stored value whenever a known vehicle
                    // is selected.
                    RangeValue = Setting.RangeValue;
                }
            }
        }

        private async void OnSave()
        {
            // Nothing is saved while a field fails its rules; the errors show on the page.
            if (!(Setting.SettingType == SettingType.Password ? ValidatePassword() : Validate()))
            {
                return;
            }

            // The loading page is created and shown on each save. Every exit path below hides it
            // again, including the catch block.
            var loadingService = DependencyService
                .Get<ILoadingPageService>();
            loadingService.InitLoadingPage(new LoadingPage());
            loadingService.ShowLoadingPage();

            try
            {
                IsBusy = true;



                // This is read for every type, including the credit card warning. The password
                // branch uses its Id as the AccountId, and the general branch copies its values
                // into the request.
                UserSettingsResponse userSettings = await _userSettingsDataService.GetUserSettingsAsync();

                if (Setting.SettingType == SettingType.CreditCardWarning)
                {
                    // This setting is stored only through the settings service; nothing is sent to
                    // the server.
                    _settingsService.WarnAboutCreditCard = true;

                    IsBusy = false;
                    loadingService.HideLoadingPage();
                    await NavigationService.NavigateBackAsync();
                }
                else if (Setting.SettingType == SettingType.Password)
                {
                    // The old and new passwords come from the fields checked by ValidatePassword,
                    // which has already passed at this point.
                    var response = await _authenticationService.UpdatePassword(new UpdatePasswordRequest
                    {
                        AccountId = userSettings.Id,
                        CurrentPassword = OldPassword.Value,
                        NewPassword = Password.Value
                    });

                    // The message is sent only for the exact string "OK". Any other response keeps
                    // the view in place and says the password was not changed.
                    IsBusy = false;
                    loadingService.HideLoadingPage();
                    if (response == "OK")
                    {
                        // On success this branch only sends the message and does not navigate back
                        // itself.
                        MessagingCenter.Send(this, "PasswordChanged");
                    }
                    else
                    {
                        await DialogService.ShowDialog("An error occured saving your setting. Please try again or contact support.", "Save Error", "OK");
                    }
                }
                else
                {
                    // The stored phone is reduced to its digits before it is sent again, so "(12)
                    // 345-67" becomes "1234567". A null Phone throws and ends in the save error.
                    var digitsOnly = new string(userSettings.Phone.Where(char.IsDigit).ToArray());


                    // Every current value is copied so that the one property written below is the
                    // only change. PhoneChanged is always false here.
                    var request = new SaveBookingSettingsRequest
                    {
                        Email = userSettings.Email,
                        Name = userSettings.Settings.Name,
                        Country = userSettings.Settings.Country,
                        Phone = digitsOnly,
                        VehicleTypeId = userSettings.Settings.VehicleTypeId,
                        ChargeTypeId = userSettings.Settings.ChargeTypeId,
                        ProviderId = userSettings.Settings.ProviderId,
                        DefaultTipPercent = userSettings.DefaultTipPercent,
                        AccountNumber = userSettings.Settings.AccountNumber,
                        CustomerNumber = userSettings.Settings.CustomerNumber,
                        PayBack = userSettings.Settings.PayBack,
                        PhoneChanged = false
                    };

                    // Vehicle settings write the chosen type's ReferenceDataVehicleId and always
                    // send the slider value as the passenger count.
                    if (Setting.SettingType == SettingType.VehicleType)
                    {
                        var vehicleType = _vehicleTypes.Where(vt => vt.Name == _settingValue.Value)
                            .FirstOrDefault();

                        if (vehicleType != null)
                        {
                            // If the selected name matches no vehicle type, this is skipped and
                            // the copied VehicleTypeId is sent unchanged.
                            request.GetType().GetProperty(_setting.SettingName)
                                .SetValue(request, vehicleType.ReferenceDataVehicleId);
                        }

                        // Convert.ToInt32 rounds to the nearest even number on a tie, so 2.5
                        // becomes 2 and 3.5 becomes 4.
                        request.Passengers = Convert.ToInt32(RangeValue);
                    }
                    else if (Setting.SettingType == SettingType.Tip)
                    {
                        // "15%" becomes 15. A value that is null or not a number throws and ends
                        // in the save error.
                        request.DefaultTipPercent = Convert.ToInt16(_settingValue.Value.Replace("%", ""));
                    }
                    else if (request.GetType().GetProperty(_setting.SettingName).PropertyType == typeof(int) || request.GetType().GetProperty(_setting.SettingName).PropertyType == typeof(int?))
                    {
                        // An int or int? property gets 0 when parsing fails, so "abc" saves as 0
                        // and "42" as 42. If SettingName matches no property, GetProperty returns
                        // null and the PropertyType check throws into the catch.
                        int.TryParse(_settingValue.Value, out var intValue);
                        request.GetType().GetProperty(_setting.SettingName).SetValue(request, intValue);
                    }
                    else
                    {
                        // Other property types, such as string, are converted with
                        // Convert.ChangeType. A failed conversion throws and is handled by the
                        // catch below.
                        var valueConvert = Convert.ChangeType(_settingValue.Value,
                            request.GetType().GetProperty(_setting.SettingName).PropertyType);
                        request.GetType().GetProperty(_setting.SettingName).SetValue(request, valueConvert);
                    }

                    // The whole request, with one changed property, is sent in a single update.
                    await _userSettingsDataService.UpdateUserSettings(request);

                    IsBusy = false;

                    // A phone number change sends the "PasswordChanged" message and stays on the
                    // page instead of navigating back.
                    if (Setting.SettingType == SettingType.PhoneNumber)
                    {
                        loadingService.HideLoadingPage();
                        MessagingCenter.Send(this, "PasswordChanged");
                    }
                    else
                    {
                        // The message is sent before the loading page is hidden and before
                        // navigating back.
                        MessagingCenter.Send(this, "UserSettingsChanged");

                        loadingService.HideLoadingPage();

                        await NavigationService.NavigateBackAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including reflection and conversion errors, hides the loading
                // page, shows one generic dialog and leaves the page.
                IsBusy = false;
                loadingService.HideLoadingPage();
                await DialogService.ShowDialog("An error occured saving your setting. Please try again or contact support.", "Save Error", "OK");
                await NavigationService.NavigateBackAsync();
            }
        }

        private void OnClearSetting()
        {
            // Clearing sets an empty string rather than null.
            SettingValue.Value = "";
        }

        /// <summary>
        /// Rules are added to the existing lists, so each InitializeAsync call on the same instance
        /// adds them again. Setting must already be set, since both branches read it.
        /// </summary>
        void AddValidations()
        {
            if (Setting.SettingType != SettingType.Password)
            {
                if (Setting.Required)
                {
                    _settingValue.Validations.Add(new Validations.IsNotNullOrEmptyRule<string>
                    {
                        ValidationMessage = $"{Setting.SettingName} is required."
                    });
                }

                if (Setting.SettingType == SettingType.Email)
                {
                    _settingValue.Validations.Add(new Validations.EmailRule<string>
                    {
                        ValidationMessage = "A email must be valid."
                    });
                }
            }
            else
            {
                // Password settings validate three fields. The confirm field has both a not-empty
                // rule and a rule that it matches the new password.
                _oldPassword.Validations.Add(new Validations.IsNotNullOrEmptyRule<string>
                {
                    ValidationMessage = "A password is required."
                });
                _password.Validations.Add(new Validations.IsNotNullOrEmptyRule<string>
                {
                    ValidationMessage = "A password is required."
                });
                _confirmPassword.Validations.Add(new Validations.IsNotNullOrEmptyRule<string>
                {
                    ValidationMessage = "A confirm password is required."
                });
                _confirmPassword.Validations.Add(new Validations.ConfirmPasswordRule<string>
                {
                    ValidationMessage = "Passwords must match."
                });
            }
        }

        bool Validate()
        {
            return OnValidateSetting();
        }

        bool ValidatePassword()
        {
            // The && stops at the first failing field, so later password fields are not validated
            // and show no errors until the earlier ones pass.
            return OnValidateOldPassword() && OnValidatePassword() && OnValidateConfirmPassword();
        }

        bool OnValidateSetting()
        {
            return _settingValue.Validate();
        }

        bool OnValidateOldPassword()
        {
            return _oldPassword.Validate();
        }

        bool OnValidatePassword()
        {
            return _password.Validate();
        }

        bool OnValidateConfirmPassword()
        {
            // The compare value is copied from the new password just before checking, so the match
            // rule always compares against the latest entry.
            _confirmPassword.CompareValue = _password.Value;
            return _confirmPassword.ValidateConfirmationPassword();
        }

        public override async Task InitializeAsync(object setting)
        {
            // The cast throws if the navigation parameter is not a SettingsItem.
            Setting = (SettingsItem)setting;
            // SetupSettingView is async void and is not awaited. It runs up to its first await,
            // and AddValidations then runs while the reference data is still loading.
            SetupSettingView();
            AddValidations();
        }
    }

    #endregion
}
