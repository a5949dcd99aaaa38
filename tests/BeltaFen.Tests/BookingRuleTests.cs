using System;
using System.Collections.Generic;
using System.Linq;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.LocalIzation;
using BeltaFen.Core.Models;
using BeltaFen.Core.Models.FlightStats;
using BeltaFen.Core.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace BeltaFen.Tests
{
	// The rules the booking path applies before an order reaches the server.
	public class BookingRuleTests : IDisposable
	{
		readonly AppDriver _app = new AppDriver().Start();
		readonly List<ErrorMessageEventArgs> _errors = new List<ErrorMessageEventArgs>();
		HomeViewModel _home;

		public void Dispose() => _app.Dispose();

		/// <summary>
		/// A signed-in rider who pays in the car reaches the map and chooses the airport as
		/// destination and the first vehicle type, as on the screen.
		/// </summary>
		void StartReadyToBook()
		{
			_app.CreateAccount();
			_home = _app.SignIn();
			_home.ErrorMessage += (sender, e) => _errors.Add(e);

			var airport = _home.DropoffAddressSearchResults.First(a => a.LocationBasedBookingCode == "YUL");
			_home.SelectedDropoffAddressCommand.Execute(new SelectedItemChangedEventArgs(airport, 0));
			Assert.True(_app.RunUntil(() => _home.VehicleTypes.Any()), "No vehicle types were offered.");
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
			Assert.True(_app.RunUntil(() => _app.Server.Store.Orders.Any() || Shown(AppResources.Error) != null || _errors.Any()),
				"The booking neither created an order nor failed.");
		}

		Acr.UserDialogs.DialogRequest Shown(string title) => _app.Dialogs.ToList().LastOrDefault(d => d.Title == title);

		int FutureBookingDelay => int.Parse(_app.Server.Store.ServerSettings.Single(s => s.Key.EndsWith(".FutureBookingDelay")).Value);

		[Fact]
		public void PickupInThePastIsRefusedBeforeAnythingIsBooked()
		{
			StartReadyToBook();

			ConfirmAt(DateTime.Now.AddMinutes(-30));

			Assert.Empty(_app.Server.Store.Orders);
			Assert.Equal($"Future booking time must be {FutureBookingDelay} min greater than now.", Shown(AppResources.ErrorCreatingOrderTitle)?.Message);
		}

		[Fact]
		public void ScheduledPickupSoonerThanTheBookingDelayIsRefused()
		{
			StartReadyToBook();
			// Further ahead than a ride for now (10 minutes), but inside the company's delay.
			var tooSoon = DateTime.Now.AddMinutes((10 + FutureBookingDelay) / 2.0);

			ConfirmAt(tooSoon);

			Assert.Empty(_app.Server.Store.Orders);
			Assert.Equal($"Future booking time must be {FutureBookingDelay} min greater than now.", Shown(AppResources.ErrorCreatingOrderTitle)?.Message);
		}

		[Fact]
		public void PromoCodeNeedsTheCardOnFileAsPayment()
		{
			StartReadyToBook();
			MessagingCenter.Send(AppContainer.Resolve<PromosViewModel>(), "UsePromo", "WELCOME10");

			ConfirmAt(DateTime.Now);

			Assert.Empty(_app.Server.Store.Orders);
			var error = Assert.Single(_errors);
			Assert.Equal(AppResources.PromoMustUseCardOnFileMessage, error.Message);
			Assert.True(error.IsError);
		}

		[Fact]
		public void RideWithinTenMinutesIsSentWithoutPickupDate()
		{
			StartReadyToBook();

			ConfirmAt(DateTime.Now.AddMinutes(5));

			var order = Assert.Single(_app.Server.Store.Orders);
			Assert.True(order.Request.ContainsKey("PickupDate"));
			Assert.Null(order.Request["PickupDate"]);
			Assert.False(order.IsScheduled);
		}

		[Fact]
		public void AFlightWithoutTerminalDataIsBookedWithTheTerminalUnknown()
		{
			_app.CreateAccount();
			_app.SignIn();
			var flight = _app.Server.Store.Seed.Flights.Single(f => f.FlightNumber == "870");
			flight.ArrivalTerminal = flight.DepartureTerminal = null;
			var airport = AppContainer.Resolve<AirportInfoViewModel>();
			airport.InitializeAsync(new PointOfInterest { Order = new CreateOrderRequest(), LocationBasedBookingCode = "YUL", FullAddress = "Montreal International Airport" });
			airport.Airline = new Airline { fs = "AC", Name = "Air Canada" };
			airport.FlightNumber = "870";
			string notes = null;
			MessagingCenter.Subscribe<AirportInfoViewModel, string>(this, "AirlineOrderNotes", (sender, text) => notes = text);

			airport.BookCommand.Execute(null);

			Assert.True(_app.RunUntil(() => notes != null));
			Assert.EndsWith("N/A", notes);
			MessagingCenter.Unsubscribe<AirportInfoViewModel, string>(this, "AirlineOrderNotes");
		}
	}
}
