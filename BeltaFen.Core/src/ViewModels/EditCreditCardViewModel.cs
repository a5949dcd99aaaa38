/*
 * Backs a page that either adds a new credit card or edits an existing one, where the label can be
 * changed, the card set as default or the card deleted. InitializeAsync must run first. It loads
 * the client's payment settings and treats any navigation data as the card to edit. For an
 * existing card it fills the fields, and only then attaches validation rules, with the stricter
 * number, phone and address rules kept for a new card. The per-field validate commands let the
 * page check one field at a time. The save, default and delete commands call the card data
 * service, broadcast a list-updated message and navigate back.
 */
using PhoneNumbers;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Validations; 
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    public class EditCreditCardViewModel : ViewModelBase
    {
        private readonly ICreditCardDataService _creditCardDataService;
        private readonly IPaymentSettingsService _paymentSettingsService;
        /// <summary>
        /// Set only in InitializeAsync when no data is passed; it decides which rules
        /// AddValidations attaches, which controls show and whether OnSave adds or updates.
        /// </summary>
        private bool _isNew;

        /// <summary>
        /// Each getter builds a fresh Command on every read; running one reruns a single field's
        /// rules so its message updates, and the returned result is discarded.
        /// </summary>
        public ICommand ValidateLabelCommand => new Command(() => ValidateLabel());
        public ICommand ValidateNameOnCardCommand => new Command(() => ValidateNameOnCard());
        public ICommand ValidateCardNumberCommand => new Command(() => ValidateCardNumber());
        public ICommand ValidateMonthCommand => new Command(() => ValidateMonth());
        public ICommand ValidateYearCommand => new Command(() => ValidateYear());
        public ICommand ValidatePhoneCommand => new Command(() => ValidatePhone());
        public ICommand ValidateCVVNumberCommand => new Command(() => ValidateCVVNumber());
        public ICommand ValidateStreetNumberCommand => new Command(() => ValidateStreetNumber());
        public ICommand ValidateStreetNameCommand => new Command(() => ValidateStreetName());
        public ICommand ValidateZipCodeCommand => new Command(() => ValidateZipCode());

        public EditCreditCardViewModel(
            IConnectionService connectionService,
            INavigationService navigationService,
            IDialogService dialogService,
            ICreditCardDataService creditCardDataService,
            IPaymentSettingsService paymentSettingsService) : base(connectionService, navigationService, dialogService)
        {
            _creditCardDataService = creditCardDataService;
            _paymentSettingsService = paymentSettingsService;
        }

        private CreditCard _creditCard;

        public CreditCard CreditCard
        {
            get => _creditCard;
            // Also raises change notifications for CardNumber, Label, NameOnCard and ExpDate, but
            // copies nothing into them; SetupFields is what fills those fields from the card.
            set
            {
                _creditCard = value;
                OnPropertyChanged(nameof(CreditCard));
                OnPropertyChanged(nameof(CardNumber));
                OnPropertyChanged(nameof(Label));
                OnPropertyChanged(nameof(NameOnCard));
                OnPropertyChanged(nameof(ExpDate));
            }
        }

        private bool _isValid;
        public bool IsValid
        {
            get => _isValid;
            set
            {
                _isValid = value;
                OnPropertyChanged(nameof(IsValid));
            }
        }

        private bool _isReadOnly;

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                _isReadOnly = value;
                OnPropertyChanged(nameof(IsReadOnly));
            }
        }

        /// <summary>
        /// Starts as Save; SetupFields switches it to Update for an existing card.
        /// </summary>
        private string _saveLabel = "Save";

        public string SaveLabel
        {
            get => _saveLabel;
            set
            {
                _saveLabel = value;
                OnPropertyChanged(nameof(SaveLabel));
            }
        }

        private bool _showAdditioninalInfo;

        /// <summary>
        /// True only for a new card when the loaded payment settings enable address verification;
        /// set in InitializeAsync.
        /// </summary>
        public bool ShowAdditioninalInfo
        {
            get => _showAdditioninalInfo;
            set
            {
                _showAdditioninalInfo = value;
                OnPropertyChanged(nameof(ShowAdditioninalInfo));
            }
        }
        
        private bool _showDeleteButton;

        public bool ShowDeleteButton
        {
            get => _showDeleteButton;
            set
            {
                _showDeleteButton = value;
                OnPropertyChanged(nameof(ShowDeleteButton));
            }
        }
        
        /// <summary>
        /// Loaded in InitializeAsync before any flags are computed from it.
        /// </summary>
        private ClientPaymentSettings _clientPaymentSettings;
        private bool _showCVV;
        private string _creditCardCompany;

        public bool ShowCVV 
        {
            get => _showCVV;
            set
            {
                _showCVV = value;
                OnPropertyChanged(nameof(ShowCVV));
            }
        }

        public string CreditCardCompany 
        {
            get => _creditCardCompany;
            set
            {
                _creditCardCompany = value;
                OnPropertyChanged(nameof(CreditCardCompany));
            }
        }

        /// <summary>
        /// Each field object is created here so the page bindings and AddValidations have an object
        /// to work with before InitializeAsync runs.
        /// </summary>
        private ValidatableObject<string> _cardNumber = new ValidatableObject<string>();
        public ValidatableObject<string> CardNumber
        {
            get => _cardNumber;
            set
            {
                _cardNumber = value;
                OnPropertyChanged(nameof(CardNumber));
            }
        }
        
        private ValidatableObject<string> _label = new ValidatableObject<string>();
        public ValidatableObject<string> Label
        {
            get => _label;
            set
            {
                _label = value;
                OnPropertyChanged(nameof(Label));
            }
        }
        
        private ValidatableObject<string> _month = new ValidatableObject<string>();
        public ValidatableObject<string> Month
        {
            get => _month;
            set
            {
                _month = value;
                OnPropertyChanged(nameof(Month));
            }
        }
        
        private ValidatableObject<string> _year = new ValidatableObject<string>();
        public ValidatableObject<string> Year
        {
            get => _year;
            set
            {
                _year = value;
                OnPropertyChanged(nameof(Year));
            }
        }

        private ValidatableObject<string> _expDate = new ValidatableObject<string>();
        public ValidatableObject<string> ExpDate
        {
            // Builds a new object on every read from the month and year values, so month 3 and
            // year 2027 give "3/2027"; the object returned carries no rules, and the setter only
            // replaces _expDate.
            get =>  new ValidatableObject<string> { Value = _month.Value + "/" +_year.Value };
            set
            {
                _expDate = value;
                OnPropertyChanged(nameof(ExpDate));
            }
        }
        
        private ValidatableObject<string> _nameOnCard = new ValidatableObject<string>();
        public ValidatableObject<string> NameOnCard
        {
            get => _nameOnCard;
            set
            {
                _nameOnCard = value;
                OnPropertyChanged(nameof(NameOnCard));
            }
        }

        private ValidatableObject<string> _cvvNumber = new ValidatableObject<string>();
        public ValidatableObject<string> CVVNumber
        {
            get => _cvvNumber;
            set
            {
                _cvvNumber = value;
                OnPropertyChanged(nameof(CVVNumber));
            }
        }
        
        private ValidatableObject<string> _zipCode = new ValidatableObject<string>();
        public ValidatableObject<string> ZipCode
        {
            get => _zipCode;
            set
            {
                _zipCode = value;
                OnPropertyChanged(nameof(ZipCode));
            }
        }

        private ValidatableObject<string> _streetName = new ValidatableObject<string>();
        public ValidatableObject<string> StreetName
        {
            get => _streetName;
            set
            {
                _streetName = value;
                OnPropertyChanged(nameof(StreetName));
            }
        }
        
        private ValidatableObject<string> _streetNumber = new ValidatableObject<string>();
        public ValidatableObject<string> StreetNumber
        {
            get => _streetNumber;
            set
            {
                _streetNumber = value;
                OnPropertyChanged(nameof(StreetNumber));
            }
        }
        private ValidatableObject<string> _phone = new ValidatableObject<string>();
        public ValidatableObject<string> Phone
        {
            get => _phone;
            set
            {
                _phone = value;
                OnPropertyChanged(nameof(Phone));
            }
        }

        public ICommand DefaultCommand => new Command(OnSetDefault);
        
        /// <summary>
        /// Uses CreditCard.CreditCardId, so it applies to an existing card; the list-updated
        /// message is sent before navigating back so a listing page can reload.
        /// </summary>
        private async void OnSetDefault(object obj)
        {
            await _creditCardDataService.SetAsDefaultCreditCard(CreditCard.CreditCardId);
            MessagingCenter.Send(this, Constants.MessagingConstants.CreditCardListUpdated);
            await NavigationService.NavigateBackAsync();
        }

        public ICommand SaveCommand => new Command(OnSave);
        /// <summary>
        /// Runs as an async void command handler, so the page is not made to wait on it.
        /// </summary>
        private async void OnSave(object obj)
        {
            // A new card is saved only with a valid card number; the error shows on the page.
            if (_isNew && !ValidateCardNumber())
            {
                return;
            }

            // Shown only after the number check, so a rejected new card never leaves the loading
            // page visible.
            DependencyService.Get<ILoadingPageService>().ShowLoadingPage();
            
            if (!_isNew)
            {
                // For an existing card only the label is sent; the local object is updated too so
                // it matches what was saved.
                CreditCard.Label = Label.Value;
                await _creditCardDataService.UpdateCreditCardLabel(CreditCard.CreditCardId, Label.Value);
            } 
            else
            {
               // Only the last four digits of the typed number are kept, e.g. "4111111111111111"
               // gives "1111"; the CVV, phone and address fields are not part of this request, and
               // Token is a freshly generated GUID string.
               var newCreditCard = new AddCreditCard 
               {
                   Last4Digits = CardNumber.Value.Substring(CardNumber.Value.Length - 4, 4),
                   Label = Label.Value,
                   NameOnCard = NameOnCard.Value,
                   ExpirationMonth =  Month.Value,
                   ExpirationYear = Year.Value,
                   CreditCardCompany = "",
                   Token = Guid.NewGuid().ToString()
               }; 

               await _creditCardDataService.AddCreditCard(newCreditCard);
            }

            // Hidden before messaging and navigating away, whichever branch ran.
            DependencyService.Get<ILoadingPageService>().HideLoadingPage();
            MessagingCenter.Send(this, Constants.MessagingConstants.CreditCardListUpdated);
            await NavigationService.NavigateBackAsync();
        }

        public ICommand DeleteCommand => new Command(OnDelete);

        /// <summary>
        /// On success it sends both the list-updated and delete messages, then navigates back; on
        /// failure it stays on the page and shows an error dialog. The loading page is hidden first
        /// in both branches.
        /// </summary>
        private async void OnDelete()
        {
            DependencyService.Get<ILoadingPageService>().ShowLoadingPage();

            if (await _creditCardDataService.DeleteCreditCard(CreditCard.CreditCardId))
            {
                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                MessagingCenter.Send(this, Constants.MessagingConstants.CreditCardListUpdated);
                MessagingCenter.Send(this, Constants.MessagingConstants.DeleteCreditCard);
                await NavigationService.NavigateBackAsync();
            }
            else
            {
                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                await DialogService.ShowDialog("Error occured while deleting credit card. Please try again later.", "Error", "OK");
            }
        }

        private void SetupFields()
        {
            // An existing card only carries its last four digits, so the number is shown masked,
            // e.g. "1234" becomes "XXXX XXXX XXXX 1234"; a null or empty value gives an empty
            // string.
            CardNumber.Value = string.IsNullOrEmpty(CreditCard?.Last4Digits) ? "" : "XXXX XXXX XXXX "+CreditCard.Last4Digits;
            Label.Value = CreditCard?.Label;
            Month.Value = CreditCard?.ExpirationMonth;
            Year.Value = CreditCard?.ExpirationYear;
            NameOnCard.Value = CreditCard!=null? CreditCard.NameOnCard:"";
            // The real CVV is not held on the card, so an existing card shows a placeholder.
            CVVNumber.Value = CreditCard!=null? "---":"";
            SaveLabel = "Update";
            CreditCardCompany = CreditCard?.CreditCardCompany;
        }

        /// <summary>
        /// Uses &amp;&amp; so it stops at the first failing check; if the label is missing, name
        /// and phone are not checked and show no message.
        /// </summary>
        bool Validate()
        {
            return ValidateLabel() && ValidateNameOnCard() && ValidatePhone();
        }

        /// <summary>
        /// Each helper runs the rules that AddValidations attached to one field and returns that
        /// field's Validate result; until AddValidations runs, a field has no rules.
        /// </summary>
        bool ValidateMonth()
        {
            return _month.Validate();
        }

        bool ValidateYear()
        {
            return _year.Validate();
        }

        bool ValidateLabel()
        {
            return _label.Validate();
        }

        bool ValidateNameOnCard()
        {
            return _nameOnCard.Validate();
        }
        
        bool ValidateCardNumber()
        {
            return _cardNumber.Validate();
        }
        
        bool ValidatePhone()
        {
            return _phone.Validate();
        }

        bool ValidateCVVNumber()
        {
            return _cvvNumber.Validate();
        }
        
        bool ValidateStreetNumber()
        {
            return _streetNumber.Validate();
        }

        bool ValidateStreetName()
        {
            return _streetName.Validate();
        }

        bool ValidateZipCode()
        {
            return _zipCode.Validate();
        }

        /// <summary>
        /// Appends to the fields' rule lists without clearing them, so a second call would add
        /// every rule again; InitializeAsync calls it once, after _isNew is known.
        /// </summary>
        void AddValidations()
        {
            _label.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A label is required."});
            _cardNumber.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A card number is required."});
            _nameOnCard.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A name on card is required."});
            _month.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A month is required."});
            // The month and year rules are each handed the other field's object, so the
            // future-expiry check can combine both parts from either side.
            _month.Validations.Add(new CheckExpMonthRule<string> { ValidationMessage = "Expiry Date must be in future.", YearValue =  Year });
            _year.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A year is required."});
            _year.Validations.Add(new CheckExpYearRule<string> { ValidationMessage = "Expiry Date must be in future.", MonthValue =  Month });
            // This rule is attached to the _expDate field, not to the object the ExpDate getter
            // returns.
            _expDate.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Expiry Date must be in future."});

            // Card-number format, phone and address rules apply only when adding; an existing card
            // shows a masked number and only its label is saved.
            if (_isNew)
            {
                _phone.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A phone number is required." });
                _phone.Validations.Add(new PhoneNumberRule<string> { ValidationMessage = "Invalid phone number format." });
                _cardNumber.Validations.Add(new CreditCardNumberRule<string> { ValidationMessage = "Invalid card number." });
                
                _streetNumber.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A street number is required."});
                _streetName.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A street name is required."});
                _zipCode.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A zip/postal code is required."});
                
            }
        }

        public override async Task InitializeAsync(object data)
        {
            // Awaited first because ShowAdditioninalInfo below reads these settings.
            _clientPaymentSettings = await _paymentSettingsService.GetPaymentSettingsAsync();
            
            if (data != null)
            {
                // Any non-null data is taken as the card to edit; the as-cast gives null for any
                // other type.
                CreditCard = data as CreditCard;
                SetupFields();
            }
            else
            {
                _isNew = true;
            }

            // Delete is offered only for an existing card, while CVV entry and the address section
            // appear only for a new one.
            ShowDeleteButton = !_isNew;
                
            ShowCVV = _isNew;
            ShowAdditioninalInfo = _isNew && _clientPaymentSettings.EnableAddressVerification;

            // Called last so the _isNew decision above selects which rule set is attached.
            AddValidations();
        }
    }
}
