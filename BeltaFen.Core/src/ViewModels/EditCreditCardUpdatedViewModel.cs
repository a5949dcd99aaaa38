/*
 * Drives the add-card form: it holds the card fields as validated values, sets the card brand from
 * the typed number, and saves the card. Each validate command checks one field, and checking the
 * number also sets CreditCardType and which brand icon shows. SaveCreditCard checks all fields,
 * sends the card details to the payment service for a token, and then stores a record built from
 * the token, the form and the user settings. CreditCardType is the shared key: it is an Id in both
 * lookup lists, giving the saved company name and the DecisionManagerCreditCardType code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;
using BeltaFen.Core.Validations;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.ViewModels
{
	public class EditCreditCardUpdatedViewModel : ViewModelBase
	{
		protected Application CurrentApplication => Application.Current;

		private readonly ICreditCardDataService _creditCardDataService;
		private readonly ICMTPaymentService _cmtPaymentService;
		private readonly IPaymentSettingsService _paymentSettingsService;
		private readonly IUserSettingsDataService _userSettingsDataService;
		
		/// <summary>
		/// Brand display names. DetermineCompany finds each brand by matching these against
		/// CreditCardCompanies, and the matched Display is saved as the card's company.
		/// </summary>
		const string VISA = "Visa";
		const string MASTERCARD = "MasterCard";
		const string AMEX = "Amex";
		const string VISAELECTRON = "VisaElectron";
		const string DISCOVER = "Discover";
		const string GENERICCARD = "Generic";

		/// <summary>
		/// Codes returned by DecisionManagerCreditCardType. Visa Electron reuses the Visa code, and
		/// Generic has no code.
		/// </summary>
		const string DMVISACODE = "001";
		const string DMMASTERCARDCODE = "002";
		const string DMAMEXCODE = "003";
		const string DMDISCOVERCODE = "004";

		/// <summary>
		/// Patterns accept digits only, so spaces or dashes match none of them. Visa is 4 plus 12
		/// digits with an optional 3 more, giving 13 or 16 digits. Mastercard is 51 to 55 with 16
		/// digits, Amex is 34 or 37 with 15, and Discover is 6011 or 65xx with 16.
		/// </summary>
		const string visaPattern = @"^4[0-9]{12}(?:[0-9]{3})?$";
		const string masterPattern = @"^5[1-5][0-9]{14}$";
		const string amexPattern = @"^3[47][0-9]{13}$";
		const string discoverPattern = @"^6(?:011|5[0-9]{2})[0-9]{12}$";
		
		/// <summary>
		/// Visa Electron prefixes. They are checked only after the Visa pattern matches and only
		/// for 16-digit numbers.
		/// </summary>
		readonly string[] visaElectronFirstNumbers = { "4026", "417500", "4405", "4508", "4844", "4913", "4917" };

		/// <summary>
		/// Id is the value stored in CreditCardType. Display is the company name saved with the
		/// card.
		/// </summary>
		List<ListItem> CreditCardCompanies;

		/// <summary>
		/// Uses the same Ids as CreditCardCompanies. Id 5 (Generic) has no entry.
		/// </summary>
		List<ListItem> CybersourceCreditCardTypes;

		ValidatableObject<string> _creditCardNumber;
		ValidatableObject<string> _creditCardName;
		ValidatableObject<string> _creditCardExpiryDate;
		ValidatableObject<string> _creditCardZipcode;
		ValidatableObject<string> _creditCardCVV;
		int _creditCardType;
		string _creditCardLabel;
		bool _showCreditCardIcon;
		bool _showCreditCardIconLabel = true;

		bool _isValid;


		/// <summary>
		/// Cancelled and replaced on each save attempt that passes validation.
		/// </summary>
		public CancellationTokenSource ctsTokenize;

		public EditCreditCardUpdatedViewModel(IConnectionService connectionService,
			INavigationService navigationService,
			IDialogService dialogService,
			ICreditCardDataService creditCardDataService,
			ICMTPaymentService cmtPaymentService,
			IPaymentSettingsService paymentSettingsService,
			IUserSettingsDataService userSettingsDataService)
		: base(connectionService, navigationService, dialogService)
		{
			_creditCardDataService = creditCardDataService;
			_cmtPaymentService = cmtPaymentService;
			_paymentSettingsService = paymentSettingsService;
			_userSettingsDataService = userSettingsDataService;

			_creditCardName = new ValidatableObject<string>();
			_creditCardNumber = new ValidatableObject<string>();
			_creditCardExpiryDate = new ValidatableObject<string>();
			_creditCardZipcode = new ValidatableObject<string>();
			_creditCardCVV = new ValidatableObject<string>();

			// Both lists must exist before any number check calls DetermineCompany or anything
			// reads DecisionManagerCreditCardType. This call also makes Generic (5) the starting
			// type.
			SetCreditCardCompanies();
			AddValidations();
		}

		public string CreditCardLabel
		{
			get => _creditCardLabel;
			set
			{
				_creditCardLabel = value;
				OnPropertyChanged("CreditCardLabel");
			}
		}

		public ValidatableObject<string> CreditCardName
		{
			get => _creditCardName;
			set
			{
				_creditCardName = value;
				OnPropertyChanged("CreditCardName");
			}
		}

		public ValidatableObject<string> CreditCardNumber
		{
			get => _creditCardNumber;
			set
			{
				_creditCardNumber = value;
				OnPropertyChanged("CreditCardNumber");
			}
		}
		
		public ValidatableObject<string> CreditCardExpiryDate
		{
			get => _creditCardExpiryDate;
			set
			{
				// Add the text insertion on the view model
				var expiration = value;
				
				// Inserts the slash after the month, so "1225" becomes "12/25". The result is
				// copied into the existing object rather than replacing it, so the rules from
				// AddValidations stay attached.
				if ((expiration.Value.Length > 2) && !expiration.Value.Contains("/"))
				{
					expiration.Value = value.Value.Insert(2, "/");						
				}
				_creditCardExpiryDate.Value = expiration.Value;
				OnPropertyChanged("CreditCardExpiryDate");
			}
		}

		public ValidatableObject<string> CreditCardZipCode
		{
			get => _creditCardZipcode;
			set
			{
				_creditCardZipcode = value;
				OnPropertyChanged("CreditCardZipCode");
			}
		}

		public ValidatableObject<string> CreditCardCVV
		{
			get => _creditCardCVV;
			set
			{
				_creditCardCVV = value;
				OnPropertyChanged("CreditCardCVV");
			}
		}

		public bool ShowCreditCardIcon
		{
			get => _showCreditCardIcon;
			set
			{
				_showCreditCardIcon = value;
				OnPropertyChanged("ShowCreditCardIcon");
			}
		}

		public bool ShowCreditCardIconLabel
		{
			get => _showCreditCardIconLabel;
			set
			{
				_showCreditCardIconLabel = value;
				OnPropertyChanged("ShowCreditCardIconLabel");
			}
		}

		public int CreditCardType
		{
			get => _creditCardType;
			set
			{
				_creditCardType = value;
				OnPropertyChanged("CreditCardType");
			}
		}
		
		/// <summary>
		/// Maps CreditCardType through the code list. For example, 3 (Visa Electron) gives "001",
		/// while 5 (Generic) has no entry and gives null.
		/// </summary>
		public string DecisionManagerCreditCardType
		{
			get
			{
				var result = CybersourceCreditCardTypes.FirstOrDefault(x => x.Id == CreditCardType);

				if (result != null)
				{
					return result.Display;
				}

				return null;
			}
		}

		/// <summary>
		/// A new Command is built on every read of these properties.
		/// </summary>
		public ICommand AddCreditCardCommand => new Command(AddCreditCard);

		public ICommand ValidateCreditCardNameCommand => new Command(() => ValidateCreditCardName());

		public ICommand ValidateCreditCardNumberCommand => new Command(() => ValidateCreditCardNumber());

		public ICommand ValidateCreditCardExpiryDateCommand => new Command(() => ValidateCreditCardExpiryDate());

		public ICommand ValidateCreditCardZipCodeCommand => new Command(() => ValidateCreditCardZipCode());

		public ICommand ValidateCreditCardCVVCommand => new Command(() => ValidateCreditCardCVV());

		public ICommand SaveCreditCardCommand => new Command(SaveCreditCard);

		public async void AddCreditCard()
		{
			// Pops the current page off the detail navigation stack of the main view. This assumes
			// MainPage is a MainView whose Detail is a BeltaFenNavigationPage.
			await ((CurrentApplication.MainPage as MainView).Detail as BeltaFenNavigationPage).PopAsync();
		}

		public bool IsValid
		{
			get => _isValid;
			set
			{
				_isValid = value;
				OnPropertyChanged("IsValid");
			}
		}

		/// <summary>
		/// The brand is set before the rules run, so the icon and type follow the number even when
		/// the number is invalid.
		/// </summary>
		private bool ValidateCreditCardNumber()
		{
			if (CreditCardNumber.Value != null)
			{
				DetermineCompany();
			}

			return _creditCardNumber.Validate();
		}

		private bool ValidateCreditCardName()
		{
			return _creditCardName.Validate();
		}

		/// <summary>
		/// Repeats the slash insertion from the setter. It covers a value set on Value directly, so
		/// the date rule always sees the "MM/YY" form.
		/// </summary>
		private bool ValidateCreditCardExpiryDate()
		{
			if (CreditCardExpiryDate.Value != null)
			{
				if ((CreditCardExpiryDate.Value.Length > 2) && !CreditCardExpiryDate.Value.Contains("/"))
				{
					_creditCardExpiryDate.Value = CreditCardExpiryDate.Value.Insert(2, "/");
				}
			}							

			return _creditCardExpiryDate.Validate();
		}
		private bool ValidateCreditCardZipCode()
		{
			return _creditCardZipcode.Validate();
		}

		private bool ValidateCreditCardCVV()
		{
			return _creditCardCVV.Validate();
		}

		private void AddValidations()
		{
			// Every field gets a required rule. Number and expiry date also get a format rule; zip
			// code and CVV are only checked for presence.
			_creditCardName.Validations.Add(new IsNotNullOrEmptyRule<string>()
			{ ValidationMessage = "A name is required" });
			
			_creditCardNumber.Validations.Add(new IsNotNullOrEmptyRule<string>()
				{ ValidationMessage = "Card number is required" });
			_creditCardNumber.Validations.Add(new CreditCardNumberRule<string>()
				{ ValidationMessage = "Card number is not valid" });

			_creditCardExpiryDate.Validations.Add(new IsNotNullOrEmptyRule<string>()
				{ ValidationMessage = "Exp. date required" });
			_creditCardExpiryDate.Validations.Add(new CreditCardExpiryDateRule<string>()
				{ ValidationMessage = "Invalid date" });
			
			_creditCardZipcode.Validations.Add(new IsNotNullOrEmptyRule<string>()
				{ ValidationMessage = "Zipcode is required" });

			_creditCardCVV.Validations.Add(new IsNotNullOrEmptyRule<string>()
				{ ValidationMessage = "CVV is required" });
		}

		/// <summary>
		/// Each result is computed before the AND. Short-circuiting would skip the later fields, so
		/// every field runs its rules even after one fails.
		/// </summary>
		private bool Validate()
		{
			var nameValid = ValidateCreditCardName();
			var numberValid = ValidateCreditCardNumber();
			var expiryDateValid = ValidateCreditCardExpiryDate();
			var zipCodeValid = ValidateCreditCardZipCode();
			var CVVValid = ValidateCreditCardCVV();

			return nameValid && numberValid && expiryDateValid && zipCodeValid && CVVValid;
		}


		/// <summary>
		/// Visa Electron maps to the Visa code in the second list.
		/// </summary>
		public void SetCreditCardCompanies()
		{
			CreditCardCompanies = new List<ListItem>
			{
				new ListItem{ Display = VISA, Id = 0 },
				new ListItem{ Display = MASTERCARD, Id = 1 },
				new ListItem{ Display = AMEX, Id = 2 },
				new ListItem{ Display = VISAELECTRON, Id = 3 },
				new ListItem{ Display = DISCOVER, Id = 4 },
				new ListItem{ Display = GENERICCARD, Id = 5 }
			};

			CybersourceCreditCardTypes = new List<ListItem>()
			{
				new ListItem{ Display = DMVISACODE, Id = 0 },
				new ListItem{ Display = DMMASTERCARDCODE, Id = 1 },
				new ListItem{ Display = DMAMEXCODE, Id = 2 },
				new ListItem{ Display = DMVISACODE, Id = 3 },
				new ListItem{ Display = DMDISCOVERCODE, Id = 4 }
			};

			// Set on the field, so no change notice is raised; the form starts as Generic.
			_creditCardType = 5;
		}

		public void DetermineCompany()
		{
			if (CreditCardNumber.Value == null)
			{
				return;
			}

			
			// The first digit differs across the four patterns, so at most one can match. The
			// order of the checks therefore does not change the outcome.
			var visaRegex = new Regex(visaPattern, RegexOptions.IgnoreCase);
			var masterRegex = new Regex(masterPattern, RegexOptions.IgnoreCase);
			var amexRegex = new Regex(amexPattern, RegexOptions.IgnoreCase);
			var discoverRegex = new Regex(discoverPattern, RegexOptions.IgnoreCase);

		
			if (visaRegex.Match(_creditCardNumber.Value).Success)
			{
				// For example, "4026000000000000" (16 digits) becomes Visa Electron, Id 3.
				// "4026000000000", with 13 digits, matches Visa but fails the length test, so it
				// stays Visa, Id 0.
				if (visaElectronFirstNumbers.Any(x => _creditCardNumber.Value.StartsWith(x)) && _creditCardNumber.Value.Count() == 16)
				{
					// Id is nullable, so the type is assigned only when the found item carries
					// one.
					var creditCardTypeVisaElectron = CreditCardCompanies.Find(x => x.Display == VISAELECTRON).Id;

					if (creditCardTypeVisaElectron.HasValue)
					{
						CreditCardType = creditCardTypeVisaElectron.Value;
					}
				}
				else
				{
					var creditCardTypeVisa = CreditCardCompanies.Find(x => x.Display == VISA).Id;

					if (creditCardTypeVisa.HasValue)
					{
						CreditCardType = creditCardTypeVisa.Value;
					}
				}

				ShowCreditCardIcon = true;
				ShowCreditCardIconLabel = false;
			}
			else if (masterRegex.Match(_creditCardNumber.Value).Success)
			{
				var creditCardTypeMastercard = CreditCardCompanies.Find(x => x.Display == MASTERCARD).Id;

				if (creditCardTypeMastercard.HasValue)
				{
					CreditCardType = creditCardTypeMastercard.Value;
				}

				ShowCreditCardIcon = true;
				ShowCreditCardIconLabel = false;
			}
			else if (amexRegex.Match(_creditCardNumber.Value).Success)
			{
				var creditCardTypeAmex = CreditCardCompanies.Find(x => x.Display == AMEX).Id;

				if (creditCardTypeAmex.HasValue)
				{
					CreditCardType = creditCardTypeAmex.Value;
				}

				ShowCreditCardIcon = true;
				ShowCreditCardIconLabel = false;
			}
			else if (discoverRegex.Match(_creditCardNumber.Value).Success)
			{
				var creditCardTypeDiscover = CreditCardCompanies.Find(x => x.Display == DISCOVER).Id;

				if (creditCardTypeDiscover.HasValue)
				{
					CreditCardType = creditCardTypeDiscover.Value;
				}

				ShowCreditCardIcon = true;
				ShowCreditCardIconLabel = false;
			}
			else
			{
				// Unrecognised or partly typed numbers fall here. They are set to Generic, and the
				// text label replaces the icon.
				var creditCardTypeGeneric = CreditCardCompanies.Find(x => x.Display == GENERICCARD).Id;

				if (creditCardTypeGeneric.HasValue)
				{
					CreditCardType = creditCardTypeGeneric.Value;
				}

				ShowCreditCardIcon = false;
				ShowCreditCardIconLabel = true;
			}
		}

		async void SaveCreditCard()
		{
			// The loading page is shown before validation, so the early return below must hide it
			// again.
			DependencyService.Get<ILoadingPageService>().ShowLoadingPage();
			
			// If there are validation errors, return
			if (!Validate())
			{
				DependencyService.Get<ILoadingPageService>().HideLoadingPage();
				return;
			}

			var creditCard = new CreditCard();
			
			try
			{
				var userSettings = await _userSettingsDataService.GetUserSettingsAsync();
				creditCard.CreditCardCompany = CreditCardCompanies.Find(x => x.Id == CreditCardType).Display;
				// Validation has already passed the date rule, so "12/25" splits into ["12", "25"]
				// for the month and year.
				var creditCardExpiryDate = CreditCardExpiryDate.Value.Split('/');

				if (ctsTokenize != null)
				{
					ctsTokenize.Cancel();
				}

				ctsTokenize = new CancellationTokenSource();
				
				// Sends the full number, CVV and zip code for tokenizing. The stored record keeps
				// the token and the last four digits, not the number or the CVV.
				var tokenResponse = await _cmtPaymentService.TokenizeCard(
					CreditCardNumber.Value, 
					creditCardExpiryDate[0], 
					creditCardExpiryDate[1], 
					CreditCardCVV.Value, 
					CreditCardZipCode.Value);
				

				if (tokenResponse != null)
				{
					// Only a response whose message is exactly "Success" leads to a saved card.
					if (tokenResponse.responseMessage.Equals("Success"))
					{
						var newCreditCard = new AddCreditCard();
						newCreditCard.Last4Digits = tokenResponse.lastFour;
						newCreditCard.Label = CreditCardLabel;
						newCreditCard.NameOnCard = CreditCardName.Value;
						// Leading zeros are removed, so "05" becomes "5". The two-digit year gains
						// a "20" prefix, so "25" becomes "2025".
						newCreditCard.ExpirationMonth = creditCardExpiryDate[0].TrimStart(new char[] { '0' });
						newCreditCard.ExpirationYear = "20" + creditCardExpiryDate[1];
						newCreditCard.CreditCardCompany = CreditCardCompanies.Find(x => x.Id == CreditCardType).Display;
						newCreditCard.Token = tokenResponse.cardOnFileToken;
						newCreditCard.ZipCode = CreditCardZipCode.Value;
						newCreditCard.Email = userSettings.Email;
						newCreditCard.Phone = userSettings.Phone;
						// This is null when the type is Generic.
						newCreditCard.DecisionManagerCreditCardType = DecisionManagerCreditCardType;
						
						await _creditCardDataService.AddCreditCard(newCreditCard);
						// Lets subscribers to "CreditCardListUpdated" refresh their card list
						// before this screen closes.
						MessagingCenter.Send(this, "CreditCardListUpdated");
						await NavigationService.NavigateBackAsync();
					}
				}
				else
				{
					// Reached when the payment service returns no response. The form stays open so
					// the fields can be corrected.
					await DialogService.ShowDialog("Error adding credit card. Please verify the card fields to ensure they are correct.", "Credit Card Error", "OK");
				}
				
			}
			catch (Exception)
			{
				// Any exception from reading the account, tokenizing or saving ends here with a
				// message to the rider; the screen stays open.
				DependencyService.Get<ILoadingPageService>().HideLoadingPage();
				await DialogService.ShowDialog("Error adding credit card. Please try again later.", "Credit Card Error", "OK");
			}
			
			// Runs after a successful save, a response other than "Success", a null response or
			// the catch block.
			DependencyService.Get<ILoadingPageService>().HideLoadingPage();
		}
	}
}
