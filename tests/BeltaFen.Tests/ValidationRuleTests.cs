/*
 * Unit tests that pin down how the validation rules behave once attached to ValidatableObject
 * fields. Each test builds a field, adds rules carrying the messages a screen would show, sets
 * Value (and, for paired checks, a compare value or a partner field), then calls a validate method
 * and checks the result, IsValid or the Errors list. Expiry tests derive every date from
 * DateTime.Today, so they hold whatever day they run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using BeltaFen.Core.Models;
using BeltaFen.Core.Validations;
using Xunit;

namespace BeltaFen.Tests
{
	// Each field is set up with the rules and messages its screen gives it.
	public class ValidationRuleTests
	{
		/// <summary>
		/// Adds the rules in the order given, so each test sets exactly which messages can appear.
		/// </summary>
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
			// A valid value must leave Errors empty; the whitespace-only case expects the required
			// message, so blank text counts as missing.
			Assert.Equal(valid ? new List<string>() : new List<string> { "A password is required." }, password.Errors);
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
			// CompareValue carries the password the confirmation is checked against; the "Secret1"
			// case fails, so the match is case-sensitive.
			confirmPassword.CompareValue = password;

			Assert.Equal(valid, confirmPassword.ValidateConfirmationPassword());
			// Only the mismatch message is checked; for the empty confirmation the test expects
			// that message too, not just the required one.
			Assert.Equal(valid, !confirmPassword.Errors.Contains("Passwords must match."));
		}

		[Fact]
		public void ExpiryDateMustBeAMonthNotYetOver()
		{
			var expiry = Field(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Exp. date required" },
				new CreditCardExpiryDateRule<string> { ValidationMessage = "Invalid date" });
			var today = DateTime.Today;

			// Reuses one field, so after each call Errors reflects only the latest value.
			bool Valid(string value)
			{
				expiry.Value = value;
				return expiry.Validate();
			}

			Assert.True(Valid(today.ToString("MM/yy", CultureInfo.InvariantCulture)));
			Assert.True(Valid(today.AddYears(3).ToString("MM/yy", CultureInfo.InvariantCulture)));
			Assert.False(Valid(today.AddMonths(-1).ToString("MM/yy", CultureInfo.InvariantCulture)));
			// Month 13 must be rejected even though the year is in the future.
			Assert.False(Valid("13/" + today.AddYears(1).ToString("yy", CultureInfo.InvariantCulture)));
			Assert.False(Valid(today.AddYears(1).ToString("MMyy", CultureInfo.InvariantCulture)));
			// Errors here come from the last call only, the "MMyy" value without a slash, which
			// passes the required rule but fails the date rule.
			Assert.Equal(new List<string> { "Invalid date" }, expiry.Errors);
		}

		// The month and year pickers of the card screen each check the pair they form.
		static (ValidatableObject<string> Month, ValidatableObject<string> Year) ExpiryPickers()
		{
			var month = new ValidatableObject<string>();
			var year = new ValidatableObject<string>();
			month.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "A month is required." });
			// Each picker's rule holds the other field, so validating one reads the partner's
			// current Value.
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
			// December of last year is past, so the month fails.
			Assert.False(month.Validate());
			Assert.Equal(new List<string> { "Expiry Date must be in future." }, month.Errors);

			year.Value = (today.Year + 1).ToString();
			month.Value = "01";
			// January of next year passes even when the current month is later in the year.
			Assert.True(month.Validate());
		}

		[Fact]
		public void ExpiryYearMustNotBePastWithTheChosenMonth()
		{
			var (month, year) = ExpiryPickers();
			var today = DateTime.Today;
			// AddMonths rolls January back into the previous year, keeping the month and year pair
			// consistent.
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
			// Both a null and an empty collection must fail the count rule.
			Assert.False(creditCards.Validate());
			creditCards.Value = new ObservableCollection<CreditCard>();
			Assert.False(creditCards.Validate());
			Assert.Equal(new List<string> { "A credit card is required." }, creditCards.Errors);

			// A single card is enough to pass.
			creditCards.Value.Add(new CreditCard { Last4Digits = "1111" });
			Assert.True(creditCards.Validate());
		}
	}
}
