using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.ViewModels;
using BeltaFen.Core.Views;
using BeltaFen.Server;
using Xunit;

namespace BeltaFen.Tests
{
	// The screens' view models as the running app builds them, against the Server stand-in: a field
	// that fails its rule keeps the command from reaching the server; once it passes, the same
	// command does.
	[Collection("App")]
	public class ScreenRuleTests : IAsyncLifetime
	{
		static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

		StandInServer _server;
		string _data;
		string _dataBefore;
		string _serverBefore;

		public async Task InitializeAsync()
		{
			_server = await StandInServer.StartAsync("http://127.0.0.1:0");
			_data = Path.Combine(Path.GetTempPath(), "beltafen-rules-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_data);
			_dataBefore = Environment.GetEnvironmentVariable("BELTAFEN_DATA");
			_serverBefore = Environment.GetEnvironmentVariable("BELTAFEN_SERVER");
			Environment.SetEnvironmentVariable("BELTAFEN_DATA", _data);
			Environment.SetEnvironmentVariable("BELTAFEN_SERVER", _server.Url);
			Akavache.BlobCache.LocalMachine = new Akavache.InMemoryBlobCache();
			BeltaFen.Start.Head.Start();
			// Let the start-up (splash, then login) settle first: the login page clears the stored
			// session as it opens.
			FormsHost.Host.RunUntil(() => FormsHost.Host.CurrentPage is LoginView, TimeSpan.FromSeconds(5));
		}

		public async Task DisposeAsync()
		{
			Environment.SetEnvironmentVariable("BELTAFEN_DATA", _dataBefore);
			Environment.SetEnvironmentVariable("BELTAFEN_SERVER", _serverBefore);
			await _server.DisposeAsync();
			Directory.Delete(_data, true);
		}

		[Fact]
		public void SignInWithAnInvalidEmailOpensNoSession()
		{
			_server.Store.Accounts.Add(new Account { Email = "rider@example.com", Password = "Secret123", IsConfirmed = true });
			var login = AppContainer.Resolve<LoginViewModel>();
			login.Email.Value = "rider@example";
			login.Password.Value = "Secret123";

			login.LoginCommand.Execute(null);
			FormsHost.Host.RunUntil(() => false, TimeSpan.FromMilliseconds(500));

			Assert.False(login.Email.IsValid);
			Assert.Empty(_server.Store.Sessions);

			login.Email.Value = "rider@example.com";
			login.LoginCommand.Execute(null);
			Assert.True(FormsHost.Host.RunUntil(() => _server.Store.Sessions.Count == 1, Wait));
		}

		[Fact]
		public void RegistrationWithAnInvalidPhoneCreatesNoAccount()
		{
			var registration = AppContainer.Resolve<RegistrationViewModel>();
			registration.Name.Value = "Ada Rider";
			registration.Email.Value = "ada@example.com";
			registration.Phone.Value = "12345";
			registration.Password.Value = "Secret123";
			registration.ConfirmPassword.Value = "Secret123";

			registration.RegisterCommand.Execute(null);
			FormsHost.Host.RunUntil(() => false, TimeSpan.FromMilliseconds(500));

			Assert.False(registration.Phone.IsValid);
			Assert.Empty(_server.Store.Accounts);

			registration.Phone.Value = "2015550123";
			registration.RegisterCommand.Execute(null);
			Assert.True(FormsHost.Host.RunUntil(() => _server.Store.FindAccount("ada@example.com") != null, Wait));
		}

		[Fact]
		public void CardWithAnInvalidNumberIsNotSaved()
		{
			var account = new Account { Email = "card@example.com", Password = "Secret123", IsConfirmed = true };
			_server.Store.Accounts.Add(account);
			AppContainer.Resolve<ISettingsService>().SessionIdSetting = _server.Store.OpenSession(account);
			var card = AppContainer.Resolve<EditCreditCardUpdatedViewModel>();
			card.CreditCardLabel = "Personal";
			card.CreditCardName.Value = "Ada Rider";
			card.CreditCardNumber.Value = "4111111111111112";
			card.CreditCardExpiryDate.Value = "12/" + (DateTime.Today.Year % 100 + 2);
			card.CreditCardZipCode.Value = "10001";
			card.CreditCardCVV.Value = "123";

			card.SaveCreditCardCommand.Execute(null);
			FormsHost.Host.RunUntil(() => false, TimeSpan.FromMilliseconds(500));

			Assert.False(card.CreditCardNumber.IsValid);
			Assert.Empty(account.CreditCards);

			card.CreditCardNumber.Value = "4111111111111111";
			card.SaveCreditCardCommand.Execute(null);
			Assert.True(FormsHost.Host.RunUntil(() => account.CreditCards.Any(c => c.Last4Digits == "1111"), Wait));
		}
	}
}
