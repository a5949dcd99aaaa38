/*
 * Checks input rules on view models resolved from the app's container, with the app started
 * against the server Store. Each test first sets one field so that it breaks its rule, runs the
 * command and lets the app idle, then asserts the field is invalid and the Store is untouched. It
 * then corrects the field and runs the same command, which must now reach the server. Because the
 * command is retried on the same view model, a field that stayed invalid would keep the second run
 * from reaching the server.
 */
using System;
using System.Linq;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.ViewModels;
using Xunit;

namespace BeltaFen.Tests
{
	// The screens' view models as the running app builds them, against the Server stand-in: a field
	// that fails its rule keeps the command from reaching the server; once it passes, the same
	// command does.
	public class ScreenRuleTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so every test gets its own started app,
		/// disposed by Dispose.
		/// </summary>
		readonly AppDriver _app = new AppDriver().Start();

		public void Dispose() => _app.Dispose();

		[Fact]
		public void SignInWithAnInvalidEmailOpensNoSession()
		{
			_app.CreateAccount("rider@example.com");
			var login = AppContainer.Resolve<LoginViewModel>();
			login.Email.Value = "rider@example";
			login.Password.Value = "Secret123";

			login.LoginCommand.Execute(null);
			// A short idle gives a command that wrongly reached the server time to do so before
			// the asserts below.
			_app.Idle(0.5);

			Assert.False(login.Email.IsValid);
			Assert.Empty(_app.Server.Store.Sessions);

			login.Email.Value = "rider@example.com";
			login.LoginCommand.Execute(null);
			Assert.True(_app.RunUntil(() => _app.Server.Store.Sessions.Count == 1));
		}

		[Fact]
		public void RegistrationWithAnInvalidPhoneCreatesNoAccount()
		{
			var registration = AppContainer.Resolve<RegistrationViewModel>();
			registration.Name.Value = "Ada Rider";
			registration.Email.Value = "ada@example.com";
			// A five-digit phone breaks the phone rule; the ten-digit number below passes it.
			registration.Phone.Value = "12345";
			registration.Password.Value = "Secret123";
			registration.ConfirmPassword.Value = "Secret123";

			registration.RegisterCommand.Execute(null);
			_app.Idle(0.5);

			Assert.False(registration.Phone.IsValid);
			Assert.Empty(_app.Server.Store.Accounts);

			registration.Phone.Value = "2015550123";
			registration.RegisterCommand.Execute(null);
			Assert.True(_app.RunUntil(() => _app.Server.Store.FindAccount("ada@example.com") != null));
		}

		[Fact]
		public void CardWithAnInvalidNumberIsNotSaved()
		{
			var account = _app.CreateAccount();
			_app.SignIn();
			var card = AppContainer.Resolve<EditCreditCardUpdatedViewModel>();
			card.CreditCardLabel = "Personal";
			card.CreditCardName.Value = "Ada Rider";
			// This number differs from the accepted one only in its last digit.
			card.CreditCardNumber.Value = "4111111111111112";
			// The expiry is December, written with a two-digit year two years after the current
			// one.
			card.CreditCardExpiryDate.Value = "12/" + (DateTime.Today.Year % 100 + 2);
			card.CreditCardZipCode.Value = "10001";
			card.CreditCardCVV.Value = "123";

			card.SaveCreditCardCommand.Execute(null);
			_app.Idle(0.5);

			Assert.False(card.CreditCardNumber.IsValid);
			Assert.Empty(account.CreditCards);

			card.CreditCardNumber.Value = "4111111111111111";
			card.SaveCreditCardCommand.Execute(null);
			Assert.True(_app.RunUntil(() => account.CreditCards.Any(c => c.Last4Digits == "1111")));
		}
	}
}
