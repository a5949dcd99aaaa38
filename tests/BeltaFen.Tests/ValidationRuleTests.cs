using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Models;
using BeltaFen.Core.Validations;
using Xunit;

namespace BeltaFen.Tests
{
	// Each field is set up with the rules and messages its screen gives it.
	public class ValidationRuleTests
	{
		static ValidatableObject<string> Field(params IValidationRule<string>[] rules)
		{
			var field = new ValidatableObject<string>();
			field.Validations.AddRange(rules);
			return field;
		}

		[Theory]
		[InlineData(null, false)]
		[InlineData("", false)]
		[InlineData("   ", false)]
		[InlineData("secret", true)]
		public void RequiredFieldNeedsText(string value, bool valid)
		{
			var password = Field(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A password is required." });
			password.Value = value;

			Assert.Equal(valid, password.Validate());
			Assert.Equal(valid, password.IsValid);
			Assert.Equal(valid ? new List<string>() : new List<string> { "A password is required." }, password.Errors);
		}

		[Theory]
		[InlineData("rider@example.com", true)]
		[InlineData("first.last@mail.example.org", true)]
		[InlineData("rider@example", false)]
		[InlineData("rider.example.com", false)]
		[InlineData("rider @example.com", false)]
		public void EmailMustBeAnAddress(string value, bool valid)
		{
			var email = Field(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A email is required." },
				new EmailRule<string> { ValidationMessage = "A email must be valid." });
			email.Value = value;

			Assert.Equal(valid, email.Validate());
			Assert.Equal(valid ? new List<string>() : new List<string> { "A email must be valid." }, email.Errors);
		}

		[Theory]
		[InlineData("514 398 6000", true)]
		[InlineData("(212) 736-3100", true)]
		[InlineData("+44 20 7946 0958", true)]
		[InlineData("123", false)]
		[InlineData("514 398 600", false)]
		[InlineData("phone", false)]
		public void PhoneNumberMustBeDialable(string value, bool valid)
		{
			var phone = Field(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A phone number is required." },
				new PhoneNumberRule<string> { ValidationMessage = "Invalid phone number format." });
			phone.Value = value;

			Assert.Equal(valid, phone.Validate());
		}

		[Theory]
		[InlineData("secret1", "secret1", true)]
		[InlineData("secret1", "Secret1", false)]
		[InlineData("secret1", "", false)]
		public void ConfirmationMustMatchPassword(string password, string confirmation, bool valid)
		{
			var confirmPassword = Field(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A confirm password is required." },
				new ConfirmPasswordRule<string> { ValidationMessage = "Passwords must match." });
			confirmPassword.Value = confirmation;
			confirmPassword.CompareValue = password;

			Assert.Equal(valid, confirmPassword.ValidateConfirmationPassword());
			Assert.Equal(valid, !confirmPassword.Errors.Contains("Passwords must match."));
		}

		[Theory]
		[InlineData("4111111111111111", true)]
		[InlineData("5555555555554444", true)]
		[InlineData("378282246310005", true)]
		[InlineData("4111111111111112", false)]
		[InlineData("4111-1111-1111-1111", false)]
		[InlineData("0000", false)]
		public void CardNumberMustPassTheLuhnCheck(string value, bool valid)
		{
			var number = Field(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Card number is required" },
				new CreditCardNumberRule<string> { ValidationMessage = "Card number is not valid" });
			number.Value = value;

			Assert.Equal(valid, number.Validate());
		}

		[Fact]
		public void ExpiryDateMustBeAMonthNotYetOver()
		{
			var expiry = Field(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Exp. date required" },
				new CreditCardExpiryDateRule<string> { ValidationMessage = "Invalid date" });
			var today = DateTime.Today;

			bool Valid(string value)
			{
				expiry.Value = value;
				return expiry.Validate();
			}

			Assert.True(Valid(today.ToString("MM/yy", CultureInfo.InvariantCulture)));
			Assert.True(Valid(today.AddYears(3).ToString("MM/yy", CultureInfo.InvariantCulture)));
			Assert.False(Valid(today.AddMonths(-1).ToString("MM/yy", CultureInfo.InvariantCulture)));
			Assert.False(Valid("13/" + today.AddYears(1).ToString("yy", CultureInfo.InvariantCulture)));
			Assert.False(Valid(today.AddYears(1).ToString("MMyy", CultureInfo.InvariantCulture)));
			Assert.Equal(new List<string> { "Invalid date" }, expiry.Errors);
		}

		// The month and year pickers of the card screen each check the pair they form.
		static (ValidatableObject<string> Month, ValidatableObject<string> Year) ExpiryPickers()
		{
			var month = new ValidatableObject<string>();
			var year = new ValidatableObject<string>();
			month.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A month is required." });
			month.Validations.Add(new CheckExpMonthRule<string> { ValidationMessage = "Expiry Date must be in future.", YearValue = year });
			year.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A year is required." });
			year.Validations.Add(new CheckExpYearRule<string> { ValidationMessage = "Expiry Date must be in future.", MonthValue = month });
			return (month, year);
		}

		[Fact]
		public void ExpiryMonthMustNotBePastInTheChosenYear()
		{
			var (month, year) = ExpiryPickers();
			var today = DateTime.Today;

			year.Value = today.Year.ToString();
			month.Value = today.ToString("MM");
			Assert.True(month.Validate());

			year.Value = (today.Year - 1).ToString();
			month.Value = "12";
			Assert.False(month.Validate());
			Assert.Equal(new List<string> { "Expiry Date must be in future." }, month.Errors);

			year.Value = (today.Year + 1).ToString();
			month.Value = "01";
			Assert.True(month.Validate());
		}

		[Fact]
		public void ExpiryYearMustNotBePastWithTheChosenMonth()
		{
			var (month, year) = ExpiryPickers();
			var today = DateTime.Today;
			var lastMonth = today.AddMonths(-1);

			month.Value = lastMonth.ToString("MM");
			year.Value = lastMonth.Year.ToString();
			Assert.False(year.Validate());
			Assert.Equal(new List<string> { "Expiry Date must be in future." }, year.Errors);

			year.Value = (lastMonth.Year + 1).ToString();
			Assert.True(year.Validate());
		}

		[Fact]
		public void CardOnFileNeedsACard()
		{
			var creditCards = new ValidatableObject<ObservableCollection<CreditCard>>();
			creditCards.Validations.Add(new CountRule<ObservableCollection<CreditCard>> { ValidationMessage = "A credit card is required." });

			creditCards.Value = null;
			Assert.False(creditCards.Validate());
			creditCards.Value = new ObservableCollection<CreditCard>();
			Assert.False(creditCards.Validate());
			Assert.Equal(new List<string> { "A credit card is required." }, creditCards.Errors);

			creditCards.Value.Add(new CreditCard { Last4Digits = "1111" });
			Assert.True(creditCards.Validate());
		}

		[Fact]
		public void ChargeAccountMustBeKnown()
		{
			var accounts = new ChargeAccounts();
			var accountNumber = Field(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Account Number is required." },
				new ChargeAccountRule<string> { ValidationMessage = "Account Number is invalid.", ChargeAccountDataService = accounts });

			accountNumber.Value = "1001";
			Assert.True(accountNumber.Validate());

			accountNumber.Value = "9999";
			Assert.False(accountNumber.Validate());
			Assert.Equal(new List<string> { "Account Number is invalid." }, accountNumber.Errors);
		}

		[Fact]
		public void CustomerNumberMustBelongToTheAccount()
		{
			var accounts = new ChargeAccounts();
			var customerNumber = Field(new ChargeAccountCustomerRule<string> { ValidationMessage = "Account Number is invalid.", ChargeAccountDataService = accounts },
				new IsNotNullOrEmptyRule<string> { ValidationMessage = "Customer Number is required." });
			customerNumber.CompareValue = "1001";

			customerNumber.Value = "42";
			Assert.True(customerNumber.Validate());

			customerNumber.Value = "43";
			Assert.False(customerNumber.Validate());
			Assert.Equal(new List<string> { "Account Number is invalid." }, customerNumber.Errors);

			customerNumber.CompareValue = "1002";
			customerNumber.Value = "42";
			Assert.False(customerNumber.Validate());
		}

		// Account 1001 with customer 42, as the server would answer; anything else is unknown.
		class ChargeAccounts : IChargeAccountDataService
		{
			static ChargeAccount Find(string accountNumber, string customerNumber = "42")
			{
				return accountNumber == "1001" && customerNumber == "42" ? new ChargeAccount { Questions = new List<AccountQuestion>() } : null;
			}

			public ChargeAccount GetChargeAccount(string accountNumber) => Find(accountNumber);
			public Task<ChargeAccount> GetChargeAccountAsync(string accountNumber) => Task.FromResult(Find(accountNumber));
			public ChargeAccount GetChargeAccountWithCustomerNumber(string accountNumber, string customerNumber, bool hideAnswers) => Find(accountNumber, customerNumber);
			public Task<ChargeAccount> GetChargeAccountWithCustomerNumberAsync(string accountNumber, string customerNumber, bool hideAnswers) => Task.FromResult(Find(accountNumber, customerNumber));
			public List<ChargeAccount> GetChargeAccounts() => throw new NotSupportedException();
			public Task<List<ChargeAccount>> GetChargeAccountsAsync() => throw new NotSupportedException();
		}
	}
}
