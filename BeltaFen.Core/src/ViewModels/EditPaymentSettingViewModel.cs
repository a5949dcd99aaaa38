/*
 * Edits the user's charge type (payment) setting and, for card payments, keeps a list of stored
 * credit cards. InitializeAsync must run first: it caches user and payment settings, reads a
 * system flag into ShowCustomerNumber, stores the passed SettingsItem, fills the view from it,
 * adds validation rules and loads the cards. SettingValue holds the display text of the chosen
 * charge type. Validate and OnSave map that text back to a charge type id through
 * ChargeTypes.GetList(), and OnSave writes the id into a settings request through reflection.
 * Gateway card registrations, deletions and messages from the card editing view models reload the
 * card list, and a null card list causes a save that switches the user to pay in car.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Maps;
using Xamarin.Essentials;

// Plugins
using Plugin.Messaging;
using Plugin.Connectivity;
using Plugin.LocalNotifications;
using Plugin.Permissions.Abstractions;

// Views
using BeltaFen.Core.Views;

using BeltaFen.Core.Enumerations;
using BeltaFen.Core.ViewModels.Base;

// Models
using BeltaFen.Core.Models;
using BeltaFen.Core.Validations;
using BeltaFen.Core.LocalIzation;

using BeltaFen.Core.Exceptions;

using Plugin.Permissions;

using JudoPayDotNet;
using JudoPayDotNet.Models;
using BeltaFen.Core.Contracts.Services.General;
using JudoDotNetXamarin;
using Newtonsoft.Json;
using BeltaFen.Core.Contracts.Services.Data;

namespace BeltaFen.Core.ViewModels
{
    public class EditPaymentSettingViewModel : ViewModelBase
    {

        /// <summary>
        /// SettingName must name a property of SaveBookingSettingsRequest, because OnSave sets the
        /// chosen charge type id on it by reflection.
        /// </summary>
        private SettingsItem _setting;
        /// <summary>
        /// Holds the display text of a charge type, such as ChargeTypes.CardOnFile.Display, and not
        /// its numeric id.
        /// </summary>
        private ValidatableObject<string> _settingValue = new ValidatableObject<string>();
        private string _icon = "question-circle";
        private string _note;
        private string _valueTitle;
        private List<SystemSetting> _values = new List<SystemSetting>();
        private List<string> _stringValues = new List<string>();
        private readonly IUserSettingsDataService _userSettingsDataService;
        private readonly ICreditCardDataService _creditCardDataService;
        private readonly IPaymentSettingsService _paymentSettingsService;
        private readonly ISystemSettingsDataService _systemSettingsDataService;
        private readonly IChargeAccountDataService _chargeAccountDataService;

        private ValidatableObject<ObservableCollection<CreditCard>> _creditCards = new ValidatableObject<ObservableCollection<CreditCard>>();
        private ValidatableObject<string> _accountNumber = new ValidatableObject<string>();
        private ValidatableObject<string> _customerNumber = new ValidatableObject<string>();
        /// <summary>
        /// Cached by InitializeAsync and refreshed on every card list reload, so DefaultCreditCard
        /// reflects the latest stored settings.
        /// </summary>
        private UserSettingsResponse _userSettings;
        private ClientPaymentSettings _paymentSettings;
        /// <summary>
        /// Set to the opposite of the "IBS.RestApiIsXWeb" system setting; decides which validation
        /// rules AddValidations adds and whether a customer number is sent on save.
        /// </summary>
        private bool _showCustomerNumber;
        private bool _isValid;
        private PaymentMethod _paymentMethod;
        /// <summary>
        /// Used only in RegisterCardHandler to reach the navigation stack and pop the card entry
        /// page.
        /// </summary>
        protected Application CurrentApplication => Application.Current;

        public EditPaymentSettingViewModel(IConnectionService connectionService,
                                           INavigationService navigationService,
                                           IPaymentSettingsService paymentSettingsService,
                                           ISystemSettingsDataService systemSettingsDataService,
                                           IChargeAccountDataService chargeAccountDataService,
                                           IDialogService dialogService,
                                           IUserSettingsDataService userSettingsDataService,
                                           ICreditCardDataService creditCardDataService) : base(connectionService, navigationService, dialogService)
        {
            _userSettingsDataService = userSettingsDataService;
            _creditCardDataService = creditCardDataService;
            _paymentSettingsService = paymentSettingsService;
            _systemSettingsDataService = systemSettingsDataService;
            _chargeAccountDataService = chargeAccountDataService;

        }

        /// <summary>
        /// Reads Setting, so it needs InitializeAsync to have set it first; it fetches fresh user
        /// and payment settings rather than the cached ones.
        /// </summary>
        async Task SetupSettingView()
        {
            Icon = Setting.Icon;
            Note = Setting.Note;
            Values = Setting.Values;
            ValueTitle = Setting.Text;
            StringValues = Setting.Values.Select(p => p.Display).ToList();
            // Setting.Value is cast to int and matched against charge type ids; First throws if no
            // charge type has that id, which aborts InitializeAsync.
            SettingValue.Value = ChargeTypes.GetList().Where(x => x.Id == (int)Setting.Value).First().Display;

            UserSettingsResponse settings = await _userSettingsDataService.GetUserSettingsAsync();
            ClientPaymentSettings paymentSettings = await _paymentSettingsService.GetPaymentSettingsAsync();
            PaymentMethod = paymentSettings.PaymentMode;

            AccountNumber.Value = settings.Settings.AccountNumber;
            CustomerNumber.Value = settings.Settings.CustomerNumber;
        }

        #region Commands
        /// <summary>
        /// Each getter returns a new Command every time it is read, with no CanExecute condition;
        /// SaveCommand calls OnSave with no argument, so chargeType is null and the normal save
        /// path runs.
        /// </summary>
        public ICommand ValidateSettingCommand => new Command(() => OnValidateSetting());

        public ICommand ClearValueCommand => new Command(() => OnClearSetting());

        public ICommand SaveCommand => new Command(() => OnSave());

        public ICommand SelectedValueCommand => new Command(() => OnValueSelected());

        /// <summary>
        /// The bound CommandParameter arrives as object and is cast to CreditCard in OnDelete.
        /// </summary>
        public ICommand DeleteCommand => new Command<object>(OnDelete);

        public ICommand ItemTappedCommand => new Command(OnCreditCardTapped);

        public ICommand AddCommand => new Command(OnAddCreditCard);

        public ICommand ValidateAccountNumberCommand => new Command(() => OnValidateAccountNumber());

        public ICommand ValidateCustomerNumberCommand => new Command(() => OnValidateCustomerNumber());

        public ICommand ValidateCardsCommand => new Command(() => OnValidateCreditCards());
        #endregion

        #region Commmand Actions

        async void OnAddCreditCard(object obj)
        {

        }

        // JUDOAPY COMPLETION REQUEST HANDLER.
        internal async void RegisterCardHandler(object sender, IResult<ITransactionResult> result)
        {
            // The ?. calls skip the loading page when no ILoadingPageService is registered.
            DependencyService.Get<ILoadingPageService>()?.InitLoadingPage(null);
            DependencyService.Get<ILoadingPageService>()?.ShowLoadingPage();

            // This cast assumes MainPage is a MainView whose Detail is a BeltaFenNavigationPage.
            // Otherwise it throws a NullReferenceException here, before the try block, and the
            // loading page stays up.
            await ((CurrentApplication.MainPage as MainView).Detail as BeltaFenNavigationPage).PopAsync();
            try
            {
                // Gateway-level errors show only the error code; no card is stored.
                if (result.HasError)
                {
                    await DialogService.ShowDialog("Code: " + result.Error.Code.ToString(), "Error adding card", "OK");
                }
                else
                {
                    // Result is compared as a string; any value other than Success, Declined or
                    // Error shows no dialog and adds nothing.
                    if ("Success".Equals(result.Response.Result))
                    {
                        PaymentReceiptModel receipt = (result.Response as PaymentReceiptModel);
                        // The gateway's card type is mapped to CardNetwork by its enum name. If a
                        // name has no match, Enum.Parse throws, no card is added and the catch
                        // says so.
                        CardNetwork cardType = (CardNetwork)Enum.Parse(typeof(CardNetwork), receipt.CardDetails.CardType.ToString());
                        TokenPaymentViewModel success = new TokenPaymentViewModel
                        {
                            LastFour = receipt.CardDetails.CardLastfour,
                            ExpiryDate = receipt.CardDetails.EndDate,
                            CardType = cardType,
                            Token = receipt.CardDetails.CardToken,
                            ConsumerToken = receipt.Consumer.ConsumerToken,
                            ConsumerReference = receipt.Consumer.YourConsumerReference
                        };

                        JsonConvert.SerializeObject(success);

                        AddCreditCard addCreditCard = new AddCreditCard();
                        addCreditCard.Last4Digits = success.LastFour;
                        // EndDate is read as MMYY. For example, "0927" becomes month "09" and year
                        // "2027". A value shorter than four characters throws into the catch.
                        addCreditCard.ExpirationMonth = success.ExpiryDate.Substring(0, 2);
                        addCreditCard.ExpirationYear = "20" + success.ExpiryDate.Substring(2, 2);
                        // Maps the network to a company name: VISA and VISA_DEBIT give "Visa",
                        // MASTERCARD gives "MasterCard", UNKNOWN gives "Discover" and any other
                        // network, such as AMEX, gives "Amex".
                        addCreditCard.CreditCardCompany = success.CardType == CardNetwork.VISA || success.CardType == CardNetwork.VISA_DEBIT ? "Visa" : success.CardType == CardNetwork.MASTERCARD ? "MasterCard" : success.CardType == CardNetwork.UNKNOWN ? "Discover" : "Amex";
                        addCreditCard.Token = success.Token;

                        await _creditCardDataService.AddCreditCard(addCreditCard);
                        // UpdateCreditCardList is async void and not awaited, so the loading page
                        // below can be hidden before the list has reloaded.
                        UpdateCreditCardList();
                    }
                    else if ("Declined".Equals(result.Response.Result))
                    {
                        await DialogService.ShowDialog("Receipt ID: " + result.Response.ReceiptId.ToString(), "Card declined", "OK");
                    }
                    else if ("Error".Equals(result.Response.Result))
                    {
                        await DialogService.ShowDialog("Message: " + result.Response.Message, "Card error", "OK");
                    }
                }
            }
            catch
            {
                await DialogService.ShowDialog("Error occured while adding credit card. Please try again later.", "Error adding card", "OK");
            }
            // Reached on every path after the pop, including the catch, so the loading page shown
            // at the top is hidden.
            DependencyService.Get<ILoadingPageService>()?.HideLoadingPage();
        }

        async void OnCreditCardTapped(object obj)
        {
            // Null when the argument is not ItemTappedEventArgs or the item is not a CreditCard;
            // that null is still passed on as navigation data.
            CreditCard cc = (obj as ItemTappedEventArgs)?.Item as CreditCard;

            await NavigationService.NavigateToAsync<EditCreditCardViewModel>(cc);
        }

        // UPDATES CREDIT CARD LIST LOCALLY.
        async void UpdateCreditCardList()
        {

            // Clears the current collection in place so bound views empty at once;
            // OnCreditCardListUpdated then replaces Value with a new collection. Thread.Sleep
            // blocks the current thread for 500 ms before the reload.
            CreditCards.Value?.Clear();
            System.Threading.Thread.Sleep(500);
            await OnCreditCardListUpdated(null);

            // Any stored card after the reload switches the selection to card on file; an empty
            // list leaves the selection as it was.
            if (CreditCards.Value != null && CreditCards.Value.Count > 0)
            {
                SettingValue.Value = ChargeTypes.CardOnFile.Display;
            }

        }

        // CALLED WHEN DELETING A CREDIT CARD.
        async void OnDelete(object parameter)
        {
            DependencyService.Get<ILoadingPageService>()?.ShowLoadingPage();
            CreditCard cc = parameter as CreditCard;

            // A true result reloads the list; false hides the loading page before showing the
            // error dialog so the dialog is not covered.
            if (await _creditCardDataService.DeleteCreditCard(cc.CreditCardId))
            {
                UpdateCreditCardList();
            }
            else
            {
                DependencyService.Get<ILoadingPageService>()?.HideLoadingPage();
                await DialogService.ShowDialog("Error occured while deleting credit card. Please try again later.", "Error", "OK");
            }

            // Runs on both paths, and on success it runs before the unawaited list reload has
            // finished.
            DependencyService.Get<ILoadingPageService>()?.HideLoadingPage();
        }

        void OnValueSelected()
        {
            Console.WriteLine("New value is " + SettingValue.Value);
        }


        // CALLED WHEN SAVING SETTINGS.
        async void OnSave(string chargeType = null)
        {
            // True only when the card list empty handlers pass "PayInCar"; the Save command passes
            // nothing.
            bool deleteCard = chargeType != null && chargeType == "PayInCar";
            if (Validate())
            {
                IsBusy = true;

                UserSettingsResponse settings = await _userSettingsDataService.GetUserSettingsAsync();
                // Keeps only digits, so a stored phone such as "+1 (555) 010-0000" is sent as
                // "15550100000".
                char[] phoneArray = settings.Phone.Where(char.IsDigit).ToArray();
                // Starts from the stored settings so every field this page does not edit is sent
                // back unchanged.
                var request = new SaveBookingSettingsRequest
                {
                    Email = settings.Email,
                    Name = settings.Settings.Name,
                    Country = settings.Settings.Country,
                    Phone = new string(phoneArray),
                    VehicleTypeId = settings.Settings.VehicleTypeId,
                    ChargeTypeId = settings.Settings.ChargeTypeId,
                    ProviderId = settings.Settings.ProviderId,
                    DefaultTipPercent = settings.DefaultTipPercent,
                    AccountNumber = settings.Settings.AccountNumber,
                    CustomerNumber = settings.Settings.CustomerNumber,
                    PayBack = settings.Settings.PayBack,
                    PhoneChanged = false
                };

                if (!deleteCard)
                {
                    // Maps the display text back to its id; First throws if no charge type display
                    // equals SettingValue.Value.
                    var chargeTypeId = ChargeTypes.GetList().Where(x => x.Display == SettingValue.Value).First().Id;

                    // The property named by SettingName receives the id; if no such property
                    // exists, or it cannot take the id's type, this call throws.
                    request.GetType().GetProperty(_setting.SettingName).SetValue(request, chargeTypeId);

                    // Only the account charge type replaces the stored account and customer
                    // numbers with the form values; other types resend the stored ones.
                    if (chargeTypeId == ChargeTypes.Account.Id)
                    {
                        request.AccountNumber = AccountNumber.Value;
                        if (ShowCustomerNumber)
                        {
                            request.CustomerNumber = CustomerNumber.Value;
                        }
                        else
                        {
                            // When the customer number field is hidden, "0" is sent in its place.
                            request.CustomerNumber = "0";
                        }

                    }
                }
                else
                {
                    // The pay in car path ignores the form and the validation outcome of the
                    // current selection beyond the Validate call above.
                    var chargeTypeId = ChargeTypes.PaymentInCar.Id;
                    request.GetType().GetProperty(_setting.SettingName).SetValue(request, chargeTypeId);
                }

                try
                {
                    // Only ServiceAuthenticationException is caught here, and it is reported as a
                    // bad account and customer number pair.
                    await _userSettingsDataService.UpdateUserSettings(request);

                    // Both messages are sent only after the update call returns without throwing.
                    MessagingCenter.Send(this, "ChargeTypeChanged");
                    MessagingCenter.Send(this, "UserSettingsChanged");

                    // A save triggered by an empty card list stays on this page instead of
                    // navigating back.
                    if (!deleteCard)
                    {
                        await NavigationService.NavigateBackAsync();
                    }
                }
                catch (ServiceAuthenticationException _ex)
                {

                    await DialogService.ShowDialog("Invalid Charge Account/Customer Number combo.", AppResources.Error, AppResources.OkButtonText);
                }

                IsBusy = false;
            }
        }

        void OnClearSetting()
        {
            SettingValue.Value = null;
        }

        /// <summary>
        /// The rules depend on ShowCustomerNumber at call time, so InitializeAsync sets that flag
        /// first; changing it later does not change the rules, and a second call would add each
        /// rule again.
        /// </summary>
        void AddValidations()
        {
            _accountNumber.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Account Number is required." });
            if (ShowCustomerNumber)
            {
                // With a customer number, the account check moves to the customer number field;
                // ChargeAccountCustomerRule gets the account number through CompareValue, which
                // OnValidateAccountNumber sets.
                _customerNumber.Validations.Add(new ChargeAccountCustomerRule<string> { ValidationMessage = "Account Number is invalid.", ChargeAccountDataService = _chargeAccountDataService });
                _customerNumber.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Customer Number is required." });
            }
            else
            {
                _accountNumber.Validations.Add(new ChargeAccountRule<string> { ValidationMessage = "Account Number is invalid.", ChargeAccountDataService = _chargeAccountDataService });
            }

            // Applied to the credit card collection, and only checked by Validate when card on
            // file is selected.
            _creditCards.Validations.Add(new CountRule<ObservableCollection<CreditCard>> { ValidationMessage = "A credit card is required." });
        }

        // VALIDATOR.
        bool Validate()
        {
            // FirstOrDefault gives a null id for unknown or cleared text, which matches none of
            // the branches and falls through to the last return.
            var thisChargeTypeId = ChargeTypes.GetList().Where(x => x.Display == SettingValue.Value).FirstOrDefault()?.Id;

            if (thisChargeTypeId == ChargeTypes.Account.Id && ShowCustomerNumber)
            {
                // The && chain stops at the first failure, so later fields are not validated (and
                // show no errors) once an earlier one fails.
                return OnValidateSetting() && OnValidateAccountNumber() && OnValidateCustomerNumber();
            }
            else if (thisChargeTypeId == ChargeTypes.Account.Id && !ShowCustomerNumber)
            {
                return OnValidateSetting() && OnValidateAccountNumber();
            }
            else if (thisChargeTypeId == ChargeTypes.CardOnFile.Id)
            {
                return OnValidateSetting() && OnValidateCreditCards();
            }

            return OnValidateSetting();
        }

        bool OnValidateCreditCards()
        {
            return _creditCards.Validate();
        }

        bool OnValidateSetting()
        {
            return _settingValue.Validate();
        }

        bool OnValidateAccountNumber()
        {
            // Copies the current account number into the customer field before validating, so the
            // customer rule checks against the latest value.
            if (ShowCustomerNumber)
                _customerNumber.CompareValue = _accountNumber.Value;

            return _accountNumber.Validate();
        }

        bool OnValidateCustomerNumber()
        {
            // The third argument is passed as true; a null result adds an error, marks the field
            // invalid and shows a dialog before the field's own rules run.
            var account = _chargeAccountDataService.GetChargeAccountWithCustomerNumber(AccountNumber.Value, CustomerNumber.Value, true);
            if (account == null)
            {
                _customerNumber.Errors.Add("Invalid Charge Account and Customer Number combination.");
                _customerNumber.IsValid = false;
                DialogService.ShowDialog("Invalid Charge Account/Customer Number combo.", AppResources.Error, AppResources.OkButtonText);
            }


            return _customerNumber.Validate();
        }

        public bool IsValid
        {
            get
            {
                return this._isValid;
            }
            set
            {
                this._isValid = value;
                this.OnPropertyChanged("IsValid");
            }
        }

        public ValidatableObject<string> SettingValue
        {
            get
            {
                return _settingValue;
            }
            set
            {
                _settingValue = value;
                OnPropertyChanged("SettingValue");
            }
        }

        public ValidatableObject<string> AccountNumber
        {
            get
            {
                return _accountNumber;
            }
            set
            {
                _accountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }

        public ValidatableObject<string> CustomerNumber
        {
            get
            {
                return _customerNumber;
            }
            set
            {
                _customerNumber = value;
                OnPropertyChanged("CustomerNumber");
            }
        }

        public string KeyBoardType { get; set; }

        #endregion

        #region Properties
        /// <summary>
        /// Set only by InitializeAsync from the navigation data.
        /// </summary>
        public SettingsItem Setting
        {
            get
            {
                return _setting;
            }
            private set
            {
                _setting = value;
                OnPropertyChanged("Setting");
            }
        }

        public string Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        public string Note
        {
            get
            {
                return _note;
            }
            set
            {
                _note = value;
                OnPropertyChanged("Note");
            }
        }

        public List<SystemSetting> Values
        {
            get
            {
                return _values;
            }
            set
            {
                _values = value;
                OnPropertyChanged("Values");
            }
        }

        /// <summary>
        /// Display strings from Setting.Values, in the same order, for a picker-style list.
        /// </summary>
        public List<string> StringValues
        {
            get
            {
                return _stringValues;
            }
            set
            {
                _stringValues = value;
                OnPropertyChanged("StringValues");
            }
        }

        public string ValueTitle
        {
            get
            {
                return _valueTitle;
            }
            set
            {
                _valueTitle = value;
                OnPropertyChanged("ValueTitle");
            }
        }

        public ValidatableObject<ObservableCollection<CreditCard>> CreditCards {
            get {
                return _creditCards;
            }
            set {
                _creditCards = value;
                OnPropertyChanged("CreditCards");
            }
        }

        /// <summary>
        /// Read when rules are added, when validating and when saving; raising the change does not
        /// rebuild the rules.
        /// </summary>
        public bool ShowCustomerNumber
        {
            get { return _showCustomerNumber; }
            set
            {
                _showCustomerNumber = value;
                OnPropertyChanged("ShowCustomerNumber");
            }
        }

        /// <summary>
        /// Taken from the payment settings' PaymentMode in SetupSettingView.
        /// </summary>
        public PaymentMethod PaymentMethod
        {
            get { return _paymentMethod; }
            set
            {
                _paymentMethod = value;
                OnPropertyChanged("PaymentMethod");
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// data must be a SettingsItem or the cast throws. The order matters: ShowCustomerNumber is
        /// set before AddValidations, and Setting before SetupSettingView.
        /// </summary>
        public override async Task InitializeAsync(object data)
        {
            _userSettings = await _userSettingsDataService.GetUserSettingsAsync();
            _paymentSettings = await _paymentSettingsService.GetPaymentSettingsAsync();
            var isXWeb = await _systemSettingsDataService.GetSettingValueAsync<bool>("IBS.RestApiIsXWeb");
            ShowCustomerNumber = !isXWeb;

            Setting = (SettingsItem)data;

            await SetupSettingView();
            AddValidations();

            // Not awaited, so InitializeAsync can return before the cards have loaded.
            OnCreditCardListUpdated(null);

            // The same message names are subscribed once per sender type, so messages from
            // EditCreditCardViewModel and EditCreditCardUpdatedViewModel each reach their own
            // handlers.
            MessagingCenter.Subscribe<EditCreditCardViewModel>(this, "CreditCardListUpdated", obj => OnCreditCardListUpdated(obj));
            MessagingCenter.Subscribe<EditCreditCardViewModel>(this, "DeleteCreditCard", IsCreditCardListEmpty);

            MessagingCenter.Subscribe<EditCreditCardUpdatedViewModel>(this, "CreditCardListUpdated", OnCMTCreditCardListUpdated);
            MessagingCenter.Subscribe<EditCreditCardUpdatedViewModel>(this, "DeleteCreditCard", IsCMTCreditCardListEmpty);
        }

        /// <summary>
        /// Marks as default the card whose id equals DefaultCreditCard's id; with no default card
        /// the compared id is null, so no card with an id is marked. A null card list becomes an
        /// empty collection.
        /// </summary>
        async Task OnCreditCardListUpdated(EditCreditCardViewModel obj)
        {
            List<CreditCard> cards = await _creditCardDataService.GetCreditCards();
            _userSettings = await _userSettingsDataService.GetUserSettingsAsync();
            if (cards != null)
            {
                cards.Where(c => c.CreditCardId == _userSettings.DefaultCreditCard?.CreditCardId)?.ToList()?.ForEach(cc => { cc.IsDefault = true; });
                // Replaces Value with a new collection rather than changing the old one, so
                // bindings see a new instance on each reload.
                CreditCards.Value = new ObservableCollection<CreditCard>(cards);
            }
            else
            {
                CreditCards.Value = new ObservableCollection<CreditCard>();
            }
        }

        /// <summary>
        /// Only a null result from GetCreditCards triggers the pay in car save; an empty list does
        /// not.
        /// </summary>
        async void IsCreditCardListEmpty(EditCreditCardViewModel obj)
        {

            if (await _creditCardDataService.GetCreditCards() == null)
            {
                OnSave("PayInCar");
            }
        }
        #endregion

        #region CMT Specific
        /// <summary>
        /// Does the same reload and default marking as OnCreditCardListUpdated, for messages sent
        /// by EditCreditCardUpdatedViewModel.
        /// </summary>
        async void OnCMTCreditCardListUpdated(EditCreditCardUpdatedViewModel obj)
        {
            List<CreditCard> cards = await _creditCardDataService.GetCreditCards();
            _userSettings = await _userSettingsDataService.GetUserSettingsAsync();
            if (cards != null)
            {
                cards.Where(c => c.CreditCardId == _userSettings.DefaultCreditCard?.CreditCardId)?.ToList()?.ForEach(cc => { cc.IsDefault = true; });
                CreditCards.Value = new ObservableCollection<CreditCard>(cards);
            }
            else
            {
                CreditCards.Value = new ObservableCollection<CreditCard>();
            }
        }

        /// <summary>
        /// Like IsCreditCardListEmpty: a null card list switches the charge type to pay in car
        /// without leaving the page.
        /// </summary>
        async void IsCMTCreditCardListEmpty(EditCreditCardUpdatedViewModel obj)
        {

            if (await _creditCardDataService.GetCreditCards() == null)
            {
                OnSave("PayInCar");
            }
        }
        #endregion
    }
}
