using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.LocalIzation;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels;
using BeltaFen.Core.Views;
using BeltaFen.Server;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace BeltaFen.Tests
{
	// The booking runs in the process-wide app, against the Server stand-in.
	[Collection("App")]
	public class BookingRuleTests : IAsyncLifetime
	{
		// Where the phone is: McGill University, away from the popular places' ranges.
		const string PhoneLocation = "45.5048,-73.5772";

		readonly Dictionary<string, string> _settingsBefore = new Dictionary<string, string>();
		readonly List<DialogRequest> _dialogs = new List<DialogRequest>();
		readonly List<ErrorMessageEventArgs> _errors = new List<ErrorMessageEventArgs>();
		StandInServer _server;
		HomeViewModel _home;

		public async Task InitializeAsync()
		{
			var data = Path.Combine(Path.GetTempPath(), "beltafen-booking-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(data);
			_server = await StandInServer.StartAsync("http://127.0.0.1:0");
			foreach (var setting in new[] { ("BELTAFEN_DATA", data), ("BELTAFEN_SERVER", _server.Url), ("BELTAFEN_LOCATION", PhoneLocation) })
			{
				_settingsBefore[setting.Item1] = Environment.GetEnvironmentVariable(setting.Item1);
				Environment.SetEnvironmentVariable(setting.Item1, setting.Item2);
			}
			Akavache.BlobCache.LocalMachine = new Akavache.InMemoryBlobCache();
			UserDialogs.Responder = request =>
			{
				lock (_dialogs)
					_dialogs.Add(request);
				return "OK";
			};
		}

		public async Task DisposeAsync()
		{
			UserDialogs.Responder = null;
			foreach (var setting in _settingsBefore)
				Environment.SetEnvironmentVariable(setting.Key, setting.Value);
			await _server.DisposeAsync();
		}

		/// <summary>
		/// A signed-in rider who pays in the car starts the app, reaches the map and chooses the
		/// airport as destination and the first vehicle type, as on the screen.
		/// </summary>
		void StartReadyToBook()
		{
			var account = new Account { Email = "ann@rider.example", Password = "secret1", Phone = "5145550111", IsConfirmed = true };
			account.Settings.Name = "Ann Lee";
			account.Settings.Phone = account.Phone;
			account.Settings.ChargeTypeId = ChargeTypes.PaymentInCar.Id;
			_server.Store.Accounts.Add(account);

			BeltaFen.Start.Head.Start();
			var settings = AppContainer.Resolve<ISettingsService>();
			settings.UserIdSetting = account.Email;
			settings.SessionIdSetting = _server.Store.OpenSession(account);

			_home = AppContainer.Resolve<HomeViewModel>();
			var mapReady = false;
			_home.PullUpDrawerEvent += (sender, e) => mapReady = true;
			_home.ErrorMessage += (sender, e) => _errors.Add(e);

			Assert.True(FormsHost.Host.RunUntil(() => FormsHost.Host.CurrentPage is HomeView && mapReady && _home.DropoffAddressSearchResults.Any(), TimeSpan.FromSeconds(30)),
				"The map did not open with the destination list.");
			Assert.Same(_home, ((HomeView)FormsHost.Host.CurrentPage).BindingContext);

			var airport = _home.DropoffAddressSearchResults.First(a => a.LocationBasedBookingCode == "YUL");
			_home.SelectedDropoffAddressCommand.Execute(new SelectedItemChangedEventArgs(airport, 0));
			Assert.True(FormsHost.Host.RunUntil(() => _home.VehicleTypes.Any(), TimeSpan.FromSeconds(30)), "No vehicle types were offered.");
			_home.SelectedVehicleCommand.Execute(_home.VehicleTypes.First());
		}

		/// <summary>
		/// Confirms the order and runs the app until the booking has ended in a created order or
		/// in the error the booking path shows for a refused one.
		/// </summary>
		void ConfirmAt(DateTime pickupDate)
		{
			_home.PickupDate = pickupDate;
			_home.ConfirmOrderCommand.Execute(null);
			Assert.True(FormsHost.Host.RunUntil(() => _server.Store.Orders.Any() || Shown(AppResources.Error) != null, TimeSpan.FromSeconds(30)),
				"The booking neither created an order nor failed.");
		}

		DialogRequest Shown(string title)
		{
			lock (_dialogs)
				return _dialogs.LastOrDefault(d => d.Title == title);
		}

		int FutureBookingDelay => int.Parse(_server.Store.ServerSettings.Single(s => s.Key.EndsWith(".FutureBookingDelay")).Value);

		[Fact]
		public void PickupInThePastIsRefusedBeforeAnythingIsBooked()
		{
			StartReadyToBook();

			ConfirmAt(DateTime.Now.AddMinutes(-30));

			Assert.Empty(_server.Store.Orders);
			var refusal = Shown(AppResources.ErrorCreatingOrderTitle);
			Assert.NotNull(refusal);
			Assert.Equal($"Future booking time must be {FutureBookingDelay} min greater than now.", refusal.Message);
		}

		[Fact]
		public void ScheduledPickupSoonerThanTheBookingDelayIsRefused()
		{
			StartReadyToBook();
			// Further ahead than a ride for now (10 minutes), but inside the company's delay.
			var tooSoon = DateTime.Now.AddMinutes((10 + FutureBookingDelay) / 2.0);

			ConfirmAt(tooSoon);

			Assert.Empty(_server.Store.Orders);
			Assert.Equal($"Future booking time must be {FutureBookingDelay} min greater than now.", Shown(AppResources.ErrorCreatingOrderTitle)?.Message);
		}

		[Fact]
		public void PromoCodeNeedsTheCardOnFileAsPayment()
		{
			StartReadyToBook();
			MessagingCenter.Send(AppContainer.Resolve<PromosViewModel>(), "UsePromo", "WELCOME10");

			ConfirmAt(DateTime.Now);

			Assert.Empty(_server.Store.Orders);
			var error = Assert.Single(_errors);
			Assert.Equal(AppResources.PromoMustUseCardOnFileMessage, error.Message);
			Assert.True(error.IsError);
		}

		[Fact]
		public void RideWithinTenMinutesIsSentWithoutPickupDate()
		{
			StartReadyToBook();

			ConfirmAt(DateTime.Now.AddMinutes(5));

			var order = Assert.Single(_server.Store.Orders);
			Assert.True(order.Request.ContainsKey("PickupDate"));
			Assert.Null(order.Request["PickupDate"]);
			Assert.False(order.IsScheduled);
		}

		[Fact]
		public void LaterRideIsSentWithItsPickupDateAndIsScheduled()
		{
			StartReadyToBook();
			var later = DateTime.Now.AddHours(2);

			ConfirmAt(later);

			var order = Assert.Single(_server.Store.Orders);
			Assert.NotNull(order.Request["PickupDate"]);
			Assert.InRange(order.PickupDate, later.AddSeconds(-1), later.AddSeconds(1));
			Assert.True(order.IsScheduled);
		}
	}
}
