/*
 * Drives the jobs from app start to the menu: splash, login, registration, confirmation, password
 * reset, terms, menu and logout. Each test starts the app through AppDriver, seeds the Store, and
 * acts through view-model commands, then waits for the page that should follow and checks what the
 * server and the settings service recorded. Register and Logout are shared steps. Register starts
 * from the login page, and Logout goes through the menu and waits until the login page is back.
 */
using System;
using System.Linq;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels;
using BeltaFen.Core.Views;
using BeltaFen.Start;
using Xamarin.Forms;
using Xunit;

namespace BeltaFen.Tests
{
	// The jobs from the start to the menu, each driven as a user would, from the
	// program's own start against the Server stand-in.
	public class StartJobTests
	{
		/// <summary>
		/// The settings service is resolved from the container on every access, so it reflects the
		/// app that is currently running.
		/// </summary>
		static ISettingsService Settings => AppContainer.Resolve<ISettingsService>();

		[Fact]
		public void SplashOpensLoginSignedOutAndTheMainShellSignedIn()
		{
			using var app = new AppDriver().Start();
			app.WaitFor<LoginView>();
			app.CreateAccount();
			app.SignIn();

			// The next start of the app finds the session and skips the login.
			app.Start();
			app.WaitFor<HomeView>();
			Assert.IsType<BeltaFenNavigationPage>(app.Shell.Detail);
			Assert.IsType<MenuViewModel>(app.Shell.Master.BindingContext);
		}

		[Fact]
		public void SignInStoresTheSessionRegistersThePushTokenAndShowsTheTerms()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			app.EnterCredentials();

			app.WaitFor<TermsAndConditionsView>();
			// The stored session id is the key of the single session the server opened.
			Assert.Equal(app.Server.Store.Sessions.Single().Key, Settings.SessionIdSetting);
			// The token is read from Preferences and must end up both in the settings service and
			// among the account's push tokens.
			var token = Xamarin.Essentials.Preferences.Get("NewPushDeviceToken", "");
			Assert.True(app.RunUntil(() => Settings.PushDeviceTokenSetting == token));
			Assert.True(account.PushTokens.ContainsKey(token));
		}

		[Fact]
		public void WrongPasswordIsRefused()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			app.EnterCredentials(password: "Wrong123");

			// Said matches part of the message, and the app stays on the login page with no
			// session opened.
			Assert.True(app.RunUntil(() => app.Said("isn't known")));
			Assert.IsType<LoginView>(app.Page);
			Assert.Empty(app.Server.Store.Sessions);
		}

		[Fact]
		public void UnconfirmedAccountGoesToConfirm()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount().IsConfirmed = false;
			app.EnterCredentials();

			app.WaitFor<ConfirmView>();
			Assert.True(app.Said("not confirmed"));

			// This phone did not register the account: the code goes to the account's phone.
			app.ViewModel<ConfirmViewModel>().ResendCommand.Execute(null);
			Assert.True(app.RunUntil(() => app.Said("A new confirmation code has been sent")));
			// The resend goes to the account's own phone number, as the printed SMS line shows.
			Assert.True(app.Printed("[sms] To 5145550100"));
		}

		// Fills the registration form from the login page, as a user would.
		static void Register(AppDriver app, string name)
		{
			app.WaitFor<LoginView>();
			app.ViewModel<LoginViewModel>().RegisterCommand.Execute(null);
			app.WaitFor<RegistrationView>();
			var registration = app.ViewModel<RegistrationViewModel>();
			registration.Name.Value = name;
			registration.Email.Value = "ada@example.com";
			// The phone is typed with spaces, as a user would type it.
			registration.Phone.Value = "514 555 0100";
			registration.Password.Value = "Secret123";
			registration.ConfirmPassword.Value = "Secret123";
			registration.RegisterCommand.Execute(null);
		}

		[Fact]
		public void RegisterCreatesTheAccountAndAsksForTheCode()
		{
			using var app = new AppDriver().Start();
			Register(app, "Ada Rider");

			app.WaitFor<ConfirmView>();
			var account = app.Server.Store.FindAccount("ada@example.com");
			Assert.Equal("Ada Rider", account.Settings.Name);
			Assert.False(account.IsConfirmed);
		}

		[Fact]
		public void RegisteringAnEmailAlreadyUsedShowsItsMessage()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			Register(app, "Ada Again");

			Assert.True(app.RunUntil(() => app.Said("already exists with this email")));
			// The duplicate registration adds no second account.
			Assert.Single(app.Server.Store.Accounts);
		}

		[Fact]
		public void ConfirmationCodeFromTheServerConfirmsTheAccount()
		{
			using var app = new AppDriver().Start();
			Register(app, "Ada Rider");
			app.WaitFor<ConfirmView>();
			var account = app.Server.Store.FindAccount("ada@example.com");
			var confirm = app.ViewModel<ConfirmViewModel>();

			// A code of 000 is refused, and the account stays unconfirmed.
			confirm.Code.Value = "000";
			confirm.ConfirmCommand.Execute(null);
			Assert.True(app.RunUntil(() => app.Said("code is not valid")));
			Assert.False(account.IsConfirmed);

			var firstCode = account.ConfirmationCode;
			confirm.ResendCommand.Execute(null);
			// Resending replaces the code on the account, so the next step has to read it again.
			Assert.True(app.RunUntil(() => account.ConfirmationCode != firstCode));

			// The code is taken from the server's account, as the rider would read it from the
			// message.
			confirm.Code.Value = account.ConfirmationCode;
			confirm.ConfirmCommand.Execute(null);
			app.WaitFor<LoginView>();
			Assert.True(account.IsConfirmed);
		}

		[Fact]
		public void ForgotPasswordGivesATemporaryPasswordThatSignsIn()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			app.ViewModel<LoginViewModel>().ForgotPasswordCommand.Execute(null);
			app.WaitFor<ForgotPasswordView>();
			var forgot = app.ViewModel<ForgotPasswordViewModel>();

			forgot.Email.Value = "nobody@example.com";
			// The user name is validated before the reset is asked for, in the same order as the
			// other attempt.
			forgot.ValidateUserNameCommand.Execute(null);
			forgot.ResetCommand.Execute(null);
			Assert.True(app.RunUntil(() => app.Said("is not registered")));

			forgot.Email.Value = "ada@example.com";
			forgot.ValidateUserNameCommand.Execute(null);
			forgot.ResetCommand.Execute(null);
			app.WaitFor<LoginView>();
			// The reset replaces the password on the server, and the new one signs in.
			Assert.NotEqual("Secret123", account.Password);
			app.SignIn(password: account.Password);
		}

		[Fact]
		public void AcceptedTermsAreNotShownAgainUntilRevised()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			app.EnterCredentials();
			app.WaitFor<TermsAndConditionsView>();
			var terms = app.ViewModel<TermsAndConditionsViewModel>();
			// Waits for the terms content before accepting.
			Assert.True(app.RunUntil(() => !string.IsNullOrEmpty(terms.Content)));
			terms.OnAccept(null);
			var home = app.WaitFor<HomeView>().ViewModel;
			// Waits until the home screen has finished setting up before logging out.
			Assert.True(app.RunUntil(() => app.HomeIsSetUp(home)));

			Logout(app);
			app.EnterCredentials();
			home = app.WaitFor<HomeView>().ViewModel;
			Assert.True(app.RunUntil(() => app.HomeIsSetUp(home)));

			// Revised terms are shown again.
			app.Server.Store.Seed.Terms["Content"] = "Revised terms";
			Logout(app);
			app.EnterCredentials();
			app.WaitFor<TermsAndConditionsView>();
		}

		[Fact]
		public void MenuOpensEachPageInTheDetailAndCountsThePromotions()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			app.SignIn();
			var menu = (MenuViewModel)app.Shell.Master.BindingContext;
			// Counts the seed promotions whose ExpirationDate, parsed as text, is still in the
			// future; the Promos menu item must show that count.
			var promotions = app.Server.Store.Seed.Promotions.Count(p => DateTime.Parse((string)p["ExpirationDate"]) > DateTime.Now);
			Assert.True(app.RunUntil(() => menu.MenuItems.Single(m => m.MenuItemType == MenuItemType.Promos).Count == promotions));

			foreach (var item in menu.MenuItems.Where(m => m.ViewModelType != null))
			{
				// The menu is opened before every tap, so the check below proves the tap closed
				// it.
				app.Shell.IsPresented = true;
				menu.MenuItemTappedCommand.Execute(new ItemTappedEventArgs(null, item));
				// The page's binding context must be the view model named by the item; the message
				// names the item and the page that opened instead.
				Assert.True(app.RunUntil(() => app.Page?.BindingContext?.GetType() == item.ViewModelType), $"{item.MenuText} opened {app.Page?.GetType().Name}");
				Assert.False(app.Shell.IsPresented);
			}
		}

		[Fact]
		public void LogoutClearsTheSessionAndReturnsToLogin()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			app.SignIn();

			Logout(app);
			// Logging out leaves an empty session id in the settings.
			Assert.Equal("", Settings.SessionIdSetting);
		}

		static void Logout(AppDriver app)
		{
			app.OpenFromMenu(MenuItemType.Logout);
			app.WaitFor<LoginView>();
		}
	}
}
