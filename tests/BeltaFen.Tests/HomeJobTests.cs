using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using BeltaFen.Core.Controls;
using BeltaFen.Core.Models.FlightStats;
using BeltaFen.Core.ViewModels;
using BeltaFen.Core.Views;
using BeltaFen.Server;
using Xamarin.Forms;
using Xunit;

namespace BeltaFen.Tests
{
	// The home screen's jobs (J9 to J20), each driven as a user would, from the program's own
	// start against the Server stand-in.
	public class HomeJobTests
	{
		static JsonObject AddressOf(AppDriver app, string placeId) =>
			StandInServer.AddressOf(app.Server.Store, app.Server.Store.Seed.Places.Single(p => p.Id == placeId));

		[Fact]
		public void HomePlacesThePickupWhereThePhoneIsAndFindsAddressesByTextAndInTheLists()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			var office = AddressOf(app, "oldport");
			office["Id"] = Guid.NewGuid();
			office["FriendlyName"] = "Office";
			office["AddressType"] = "1";
			account.Addresses.Add(office);
			app.Server.Store.Orders.Add(new Order
			{
				Id = Guid.NewGuid(), AccountId = account.Id, IBSStatusId = Store.Done, Status = Store.StatusCompleted,
				Request = new JsonObject { ["PickupAddress"] = AddressOf(app, "mcgill"), ["DropOffAddress"] = AddressOf(app, "atwater") },
			});
			var home = app.SignIn();

			Assert.Equal("McGill University", home.PickupAddress.FriendlyName);
			Assert.Equal("Hi Ada,", home.GreetingLabel);
			Assert.Equal("Pay in vehicle", home.PaymentType);
			var offered = home.DropoffAddressSearchResults.Select(a => a.FriendlyName).ToList();
			Assert.Contains("Office", offered);
			Assert.Contains("Atwater Market", offered);
			Assert.Contains("Montreal International Airport", offered);

			home.PickupAddressText = "Basilica";
			home.PickupSearchCommand.Execute(null);
			Assert.True(app.RunUntil(() => home.PickupAddressSearchResults.Any(a => a.FriendlyName == "Notre-Dame Basilica")));
			home.SelectedPickupAddressCommand.Execute(new SelectedItemChangedEventArgs(home.PickupAddressSearchResults.First(), 0));
			Assert.True(app.RunUntil(() => home.PickupAddress.FriendlyName == "Notre-Dame Basilica"));

			home.DropoffAddressText = "Market";
			home.DropoffSearchCommand.Execute(null);
			Assert.True(app.RunUntil(() => home.DropoffAddressSearchResults.Count == 2));
			Assert.Equal("Atwater Market", home.DropoffAddressSearchResults.First().FriendlyName);
			home.SelectedDropoffAddressCommand.Execute(new SelectedItemChangedEventArgs(home.DropoffAddressSearchResults.First(), 0));
			Assert.True(app.RunUntil(() => home.DropoffAddress?.FriendlyName == "Atwater Market" && home.ShowVehicleSelection));
		}

		static IEnumerable<Element> Within(Element element) =>
			new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Within));

		/// <summary>Presses the button that shows the text, as the user's finger would.</summary>
		static void Press(Element parent, string text) =>
			((IButtonController)Within(parent).OfType<Button>().Single(b => b.Text == text)).SendClicked();

		static T Overlay<T>(AppDriver app) where T : View =>
			((AbsoluteLayout)((ContentPage)app.Page).Content).Children.OfType<T>().Single(v => v.IsVisible);

		[Fact]
		public void StandingAtAPickupPointAsksWhereAndPutsTheChosenPointInTheNotes()
		{
			using var app = new AppDriver("45.4999,-73.5660").Start();
			app.CreateAccount();
			var home = app.SignIn();

			Assert.True(app.RunUntil(() => home.ShowConfirmLocation));
			var question = Overlay<QuestionControl>(app);
			Assert.Equal("Are you located at the Central Station?", question.FindByName<Label>("QuestionText").Text);
			Press(question, "Yes");

			Assert.True(app.RunUntil(() => home.ShowAdditionalInfo));
			var pickupPoints = Overlay<PickupPointInfoControl>(app);
			var picker = pickupPoints.FindByName<Picker>("Picklist");
			Assert.Equal(new[] { "Main entrance, De la Gauchetiere" }, picker.ItemsSource.Cast<BeltaFen.Core.Models.PickupPoint>().Select(p => p.Name));
			picker.SelectedIndex = 0;
			Press(pickupPoints, "Done");

			Assert.Equal("Pickup location: Main entrance, De la Gauchetiere", home.Notes);
			Assert.False(home.ShowAdditionalInfo);
		}

		[Fact]
		public void AtTheAirportTheFlightsTerminalGoesIntoTheNotes()
		{
			using var app = new AppDriver("45.4706,-73.7408").Start();
			app.CreateAccount();
			var home = app.SignIn();
			Assert.True(app.RunUntil(() => home.ShowConfirmLocation));
			Press(Overlay<QuestionControl>(app), "Yes");

			app.WaitFor<AirportInfoView>();
			var airport = app.ViewModel<AirportInfoViewModel>();
			Assert.True(app.RunUntil(() => airport.PickupPoints.Count == 2));
			airport.SelectedPickupPoint = airport.PickupPoints.Single(p => p.Name == "Arrivals level, door 28");
			airport.LookupAirlineCommand.Execute(null);

			var lookup = app.WaitFor<AirlineLookupView>();
			Assert.True(app.RunUntil(() => lookup.ViewModel.Airlines?.Count > 0));
			Within(lookup).OfType<SearchBar>().Single().Text = "canada";
			var airlines = lookup.FindByName<ListView>("GroupedView");
			Assert.True(app.RunUntil(() => airlines.ItemsSource.Cast<IEnumerable<Airline>>().SelectMany(g => g).Count() == 1));
			airlines.SelectedItem = airlines.ItemsSource.Cast<IEnumerable<Airline>>().Single().Single();

			app.WaitFor<AirportInfoView>();
			Assert.Equal("AC", airport.AirlineCode);
			airport.FlightNumber = "870";
			airport.BookCommand.Execute(null);

			app.WaitFor<HomeView>();
			Assert.Equal("Airport: " + home.PickupAddressText + ". Airline: Air Canada. Flight: 870. Pickup point: Arrivals level, door 28. "
				+ "Additional fee: $3.50. International", home.Notes);
		}

		[Fact]
		public void WithTheServiceMenuTheAirportServiceBooksTheAirportVehicleToTheAirport()
		{
			using var app = new AppDriver();
			var settings = app.Server.Store.ServerSettings;
			settings[settings.Keys.Single(k => k.EndsWith(".UseServiceMenu"))] = "true";
			app.Start().CreateAccount();
			var home = app.SignIn();
			Assert.True(home.IsServiceClient);
			Assert.True(home.ShowServiceSelection);
			Assert.True(app.RunUntil(() => home.VehicleTypes.Any()));

			var airportService = Within(app.Page).OfType<ImageButton>().Single(b => (string)b.CommandParameter == "airport");
			((IButtonController)airportService).SendClicked();
			Assert.True(app.RunUntil(() => home.DropoffAddress?.LocationBasedBookingCode == "YUL" && home.SelectedVehicle?.Name == "Airport"));

			home.CreateOrderCommand.Execute(null);
			Assert.True(app.RunUntil(() => app.Server.Store.Orders.Any()));
			var order = app.Server.Store.Orders.Single();
			Assert.Equal(4, order.VehicleTypeId);
			Assert.Equal(45.4706, order.DropOffLatitude);
		}

		[Fact]
		public void ChoosingAVehicleShowsItsFareForTheRouteAndTheClosestVehicle()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			var home = app.SignIn();
			var bellCentre = home.DropoffAddressSearchResults.Single(a => a.FriendlyName == "Bell Centre");

			home.SelectedDropoffAddressCommand.Execute(new SelectedItemChangedEventArgs(bellCentre, 0));
			Assert.True(app.RunUntil(() => home.VehicleTypes.Count == 4 && home.VehicleTypes.All(v => !string.IsNullOrEmpty(v.EstimateText))));
			var minivan = home.VehicleTypes.Single(v => v.Name == "Minivan");
			home.SelectedVehicleCommand.Execute(minivan);

			var trip = app.Server.Store.Trip(home.PickupAddress.Latitude, home.PickupAddress.Longitude, bellCentre.Latitude, bellCentre.Longitude, 2);
			Assert.Equal("$" + trip.Price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), home.SelectedEstimateText);
			Assert.Contains("5.00 service charge", home.SelectedSurchargeText);
			// Vehicle 301 waits about 170 m from the pickup: a minute away.
			Assert.True(app.RunUntil(() => home.ClosestVehicleText == "01"));
		}

		[Fact]
		public void NextWithoutAPickupIsRefused()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			var home = app.SignIn();

			home.PickupAddressText = "";
			home.NextCommand.Execute(null);
			app.Idle();

			Assert.False(home.ShowVehicleSelection);
			Assert.All(home.VehicleTypes, v => Assert.True(string.IsNullOrEmpty(v.EstimateText)));
		}
	}
}
