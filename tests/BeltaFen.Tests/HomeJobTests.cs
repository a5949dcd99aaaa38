/*
 * Drives the home screen's jobs end to end: each test starts a full app through AppDriver, seeds
 * the server's Store with accounts, places, vehicles and orders, and then acts through view-model
 * commands or by tapping controls found in the live page tree. The private helpers all lean on
 * shared steps. AddressOf reads seed places, ChooseAirportAndVehicle picks the YUL result and a
 * vehicle, and BookUntilAssigned confirms and then waits for the Assigned status. Results are
 * checked on both sides: on the view model's bound properties and on the orders the server's Store
 * recorded. Waits go through RunUntil, whose boolean result is asserted, so a condition that never
 * holds fails the test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Controls;
using BeltaFen.Core.Models.FlightStats;
using BeltaFen.Core.ViewModels;
using BeltaFen.Core.Views;
using BeltaFen.Server;
using BeltaFen.Start.Platform;
using Xamarin.Forms;
using Xunit;

namespace BeltaFen.Tests
{
	// The home screen's jobs, each driven as a user would, from the program's own
	// start against the Server stand-in.
	public class HomeJobTests
	{
		/// <summary>
		/// Looks up the seed place by id and returns its address as JSON; Single throws when no
		/// place, or more than one, has that id.
		/// </summary>
		static JsonObject AddressOf(AppDriver app, string placeId) =>
			StandInServer.AddressOf(app.Server.Store, app.Server.Store.Seed.Places.Single(p => p.Id == placeId));

		/// <summary>Presses the button that shows the text, as the user's finger would.</summary>
		static void Press(Element parent, string text) =>
			((IButtonController)AppDriver.Within(parent).OfType<Button>().Single(b => b.Text == text)).SendClicked();

		/// <summary>Taps the service's button on the service menu.</summary>
		static void Service(AppDriver app, string code) =>
			((IButtonController)AppDriver.Within(app.Page).OfType<ImageButton>().Single(b => (string)b.CommandParameter == code)).SendClicked();

		/// <summary>
		/// Expects the page content to be an AbsoluteLayout and returns the one visible child of
		/// type T; Single throws if none or several are visible, so a test also fails when two
		/// overlays show at once.
		/// </summary>
		static T Overlay<T>(AppDriver app) where T : View =>
			((AbsoluteLayout)((ContentPage)app.Page).Content).Children.OfType<T>().Single(v => v.IsVisible);

		/// <summary>Chooses the airport as destination and the first vehicle type, as on the screen.</summary>
		static void ChooseAirportAndVehicle(AppDriver app, HomeViewModel home)
		{
			// Picks the first dropoff result whose booking code is YUL, from the lists the home
			// screen offers before any typing.
			var airport = home.DropoffAddressSearchResults.First(a => a.LocationBasedBookingCode == "YUL");
			home.SelectedDropoffAddressCommand.Execute(new SelectedItemChangedEventArgs(airport, 0));
			// Waits until at least one vehicle type carries an estimate text, so fares for the
			// route have arrived before a vehicle is chosen.
			Assert.True(app.RunUntil(() => home.VehicleTypes.Any(v => !string.IsNullOrEmpty(v.EstimateText))));
			// The first vehicle type is chosen whatever its name; later asserts in the callers do
			// not depend on which one it is.
			home.SelectedVehicleCommand.Execute(home.VehicleTypes.First());
		}

		/// <summary>Books a ride to the airport and waits until a vehicle is assigned to it.</summary>
		static Order BookUntilAssigned(AppDriver app, HomeViewModel home)
		{
			// Confirming needs both a destination and a vehicle, so those are chosen first.
			ChooseAirportAndVehicle(app, home);
			home.ConfirmOrderCommand.Execute(null);
			Assert.True(app.RunUntil(() => home.OrderStatusText == "Assigned"));
			// Single assumes this is the only order in the Store, so callers must not have seeded
			// any other order.
			return app.Server.Store.Orders.Single();
		}

		/// <summary>An account that pays with a card on file.</summary>
		static Account CreateAccountWithCard(AppDriver app)
		{
			// The card is added straight to the server-side account, before sign-in, so the app
			// sees it when it loads the account.
			var account = app.CreateAccount();
			// IsDefault marks this as the card a booking uses; its last four digits, 4242, are
			// checked later in the card-on-file question.
			account.CreditCards.Add(new CreditCard { CreditCardId = Guid.NewGuid(), Last4Digits = "4242", CreditCardCompany = "Visa", ExpirationMonth = "12", ExpirationYear = "2030", IsDefault = true });
			// Charge type 3 is the one the promo test later finds in the order's Settings, sent
			// together with PayWithCreditCard.
			account.Settings.ChargeTypeId = 3;
			return account;
		}

		/// <summary>
		/// Seeds a saved address named Office and a completed past ride from McGill to Atwater, so
		/// both should appear among the destinations the home screen offers without any search.
		/// </summary>
		[Fact]
		public void HomePlacesThePickupWhereThePhoneIsAndFindsAddressesByTextAndInTheLists()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			// The saved Office address reuses the oldport seed place and gets its own id, name and
			// address type on top of it.
			var office = AddressOf(app, "oldport");
			office["Id"] = Guid.NewGuid();
			office["FriendlyName"] = "Office";
			office["AddressType"] = "1";
			account.Addresses.Add(office);
			// A completed order makes its dropoff, Atwater Market, one of the places offered from
			// history.
			app.Server.Store.Orders.Add(new Order
			{
				Id = Guid.NewGuid(), AccountId = account.Id, IBSStatusId = Store.Done, Status = Store.StatusCompleted,
				Request = new JsonObject { ["PickupAddress"] = AddressOf(app, "mcgill"), ["DropOffAddress"] = AddressOf(app, "atwater") },
			});
			// With no position passed to AppDriver, the pickup comes out as McGill University, as
			// the next assert checks.
			var home = app.SignIn();

			Assert.Equal("McGill University", home.PickupAddress.FriendlyName);
			Assert.Equal("Hi Ada,", home.GreetingLabel);
			Assert.Equal("Pay in vehicle", home.PaymentType);
			var offered = home.DropoffAddressSearchResults.Select(a => a.FriendlyName).ToList();
			Assert.Contains("Office", offered);
			Assert.Contains("Atwater Market", offered);
			Assert.Contains("Montreal International Airport", offered);

			// Leaving the destination search puts Skip back, as the company needs no destination.
			var skip = app.Page.FindByName<Button>("AddressSkipButton");
			((IElementController)app.Page.FindByName<StackLayout>("Destination").Children.OfType<SearchBar>().Single()).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
			// Focusing the destination search bar hides the Skip button.
			Assert.False(skip.IsVisible);
			((IButtonController)app.Page.FindByName<Button>("AddressCancelButton")).SendClicked();
			// Cancelling the search brings Skip back.
			Assert.True(skip.IsVisible);

			home.PickupAddressText = "Basilica";
			home.PickupSearchCommand.Execute(null);
			// The search answers later, so the test waits for the Basilica result before taking
			// the first entry.
			Assert.True(app.RunUntil(() => home.PickupAddressSearchResults.Any(a => a.FriendlyName == "Notre-Dame Basilica")));
			home.SelectedPickupAddressCommand.Execute(new SelectedItemChangedEventArgs(home.PickupAddressSearchResults.First(), 0));
			Assert.True(app.RunUntil(() => home.PickupAddress.FriendlyName == "Notre-Dame Basilica"));

			// Text with an ampersand is searched as typed.
			app.Server.Store.Seed.Places.Add(new Place { Id = "olimpico", Name = "Cafe Olimpico & Co", StreetNumber = "124", Street = "Rue Saint-Viateur O", City = "Montreal", StateCode = "QC", PostalCode = "H2T 2L1", Latitude = 45.5235, Longitude = -73.6001 });
			// The words are in a different order from the place name and include an ampersand, yet
			// exactly one result must come back.
			home.DropoffAddressText = "Co & Olimpico";
			home.DropoffSearchCommand.Execute(null);
			Assert.True(app.RunUntil(() => home.DropoffAddressSearchResults.Any(a => a.FriendlyName == "Cafe Olimpico & Co")));
			Assert.Single(home.DropoffAddressSearchResults);

			home.DropoffAddressText = "Market";
			home.DropoffSearchCommand.Execute(null);
			// Market matches exactly two places, and Atwater Market must come first.
			Assert.True(app.RunUntil(() => home.DropoffAddressSearchResults.Count == 2));
			Assert.Equal("Atwater Market", home.DropoffAddressSearchResults.First().FriendlyName);
			home.SelectedDropoffAddressCommand.Execute(new SelectedItemChangedEventArgs(home.DropoffAddressSearchResults.First(), 0));
			// Picking a destination also opens vehicle selection; the null check covers the time
			// before the dropoff is set.
			Assert.True(app.RunUntil(() => home.DropoffAddress?.FriendlyName == "Atwater Market" && home.ShowVehicleSelection));
		}

		/// <summary>
		/// An order already waiting on the server, before the rider signs in, must be picked up by
		/// the home screen and followed.
		/// </summary>
		[Fact]
		public void ARideUnderWayIsFollowedOnArrival()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			var order = new Order
			{
				Id = Guid.NewGuid(), AccountId = account.Id, IbsOrderId = app.Server.Store.NextIbsOrderId(), IBSStatusId = Store.Waiting,
				Request = new JsonObject { ["PickupAddress"] = AddressOf(app, "mcgill"), ["DropOffAddress"] = AddressOf(app, "yul"), ["Settings"] = new JsonObject { ["VehicleTypeId"] = 1, ["ChargeTypeId"] = 1 } },
			};
			// The order is in the Store before credentials are entered, so the first home screen
			// after the terms finds it.
			app.Server.Store.Orders.Add(order);
			app.EnterCredentials();
			Assert.True(app.RunUntil(() => app.Page is TermsAndConditionsView));
			// Accepting the terms is the step that leads from sign-in to the home screen.
			app.ViewModel<TermsAndConditionsViewModel>().OnAccept(null);
			var home = app.WaitFor<HomeView>().ViewModel;

			Assert.True(app.RunUntil(() => home.OrderStatusText == "Assigned"));
			// The displayed order id is the IbsOrderId the Store handed out, as text.
			Assert.Equal(order.IbsOrderId.ToString(), home.DisplayOrderId);
		}

		[Fact]
		public void NextWithoutAPickupIsRefused()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			var home = app.SignIn();

			// Clears the pickup text so that Next has no pickup to use.
			home.PickupAddressText = "";
			home.NextCommand.Execute(null);
			// Lets any pending work run, so the asserts below see the final state rather than a
			// state before a late estimate.
			app.Idle();

			Assert.False(home.ShowVehicleSelection);
			// No vehicle type may have received an estimate, so no fare request was made for the
			// empty pickup.
			Assert.All(home.VehicleTypes, v => Assert.True(string.IsNullOrEmpty(v.EstimateText)));
		}

		[Fact]
		public void StandingAtAPickupPointAsksWhereAndPutsTheChosenPointInTheNotes()
		{
			// The phone starts at this position, where the server asks about the Central Station.
			using var app = new AppDriver("45.4999,-73.5660").Start();
			app.CreateAccount();
			var home = app.SignIn();

			Assert.True(app.RunUntil(() => home.ShowConfirmLocation));
			var question = Overlay<QuestionControl>(app);
			Assert.Equal("Are you located at the Central Station?", question.FindByName<Label>("QuestionText").Text);
			// Answering Yes is what opens the pickup-point picker.
			Press(question, "Yes");

			Assert.True(app.RunUntil(() => home.ShowAdditionalInfo));
			var pickupPoints = Overlay<PickupPointInfoControl>(app);
			var picker = pickupPoints.FindByName<Picker>("Picklist");
			// Exactly one pickup point is offered at this place.
			Assert.Equal(new[] { "Main entrance, De la Gauchetiere" }, picker.ItemsSource.Cast<BeltaFen.Core.Models.PickupPoint>().Select(p => p.Name));
			picker.SelectedIndex = 0;
			Press(pickupPoints, "Done");

			// The chosen point is written into the notes after the prefix "Pickup location: ".
			Assert.Equal("Pickup location: Main entrance, De la Gauchetiere", home.Notes);
			Assert.False(home.ShowAdditionalInfo);
		}

		[Fact]
		public void AtTheAirportTheFlightsTerminalGoesIntoTheNotes()
		{
			// This starting position makes the server offer the airport question; its latitude,
			// 45.4706, is also the airport's dropoff latitude in the service-menu test.
			using var app = new AppDriver("45.4706,-73.7408").Start();
			app.CreateAccount();
			var home = app.SignIn();
			Assert.True(app.RunUntil(() => home.ShowConfirmLocation));
			// Yes here leads to the airport info page rather than the pickup-point overlay.
			Press(Overlay<QuestionControl>(app), "Yes");

			app.WaitFor<AirportInfoView>();
			var airport = app.ViewModel<AirportInfoViewModel>();
			// The airport offers two pickup points; the test picks one by name.
			Assert.True(app.RunUntil(() => airport.PickupPoints.Count == 2));
			airport.SelectedPickupPoint = airport.PickupPoints.Single(p => p.Name == "Arrivals level, door 28");
			// Opens the airline list page from the airport page.
			airport.LookupAirlineCommand.Execute(null);

			var lookup = app.WaitFor<AirlineLookupView>();
			// Waits for the airline list to load; the null-conditional covers the time before
			// Airlines is set.
			Assert.True(app.RunUntil(() => lookup.ViewModel.Airlines?.Count > 0));
			// Typing into the search bar filters the grouped list, and the next wait checks that
			// exactly one airline is left across all groups.
			AppDriver.Within(lookup).OfType<SearchBar>().Single().Text = "canada";
			var airlines = lookup.FindByName<ListView>("GroupedView");
			Assert.True(app.RunUntil(() => airlines.ItemsSource.Cast<IEnumerable<Airline>>().SelectMany(g => g).Count() == 1));
			// Selecting the airline returns to the airport page with its code filled in.
			airlines.SelectedItem = airlines.ItemsSource.Cast<IEnumerable<Airline>>().Single().Single();

			app.WaitFor<AirportInfoView>();
			Assert.Equal("AC", airport.AirlineCode);
			airport.FlightNumber = "870";
			// Booking from the airport page goes back to the home screen with the flight details
			// written into the notes.
			airport.BookCommand.Execute(null);

			app.WaitFor<HomeView>();
			// The notes are built in a fixed order from the pickup text, airline name, flight,
			// pickup point, fee and the International flag, each part ending with a period and a
			// space except the last.
			Assert.Equal("Airport: " + home.PickupAddressText + ". Airline: Air Canada. Flight: 870. Pickup point: Arrivals level, door 28. "
				+ "Additional fee: $3.50. International", home.Notes);
		}

		[Fact]
		public void WithTheServiceMenuTheAirportServiceBooksTheAirportVehicleToTheAirport()
		{
			// Start is not called yet, so the setting below is in place before the app starts.
			using var app = new AppDriver();
			var settings = app.Server.Store.ServerSettings;
			// The key is found by its suffix; Single throws unless exactly one server setting ends
			// with .UseServiceMenu.
			settings[settings.Keys.Single(k => k.EndsWith(".UseServiceMenu"))] = "true";
			app.Start().CreateAccount();
			var home = app.SignIn();
			Assert.True(home.IsServiceClient);
			Assert.True(home.ShowServiceSelection);
			// Vehicle types must be loaded before any service button maps to a vehicle.
			Assert.True(app.RunUntil(() => home.VehicleTypes.Any()));

			// Services without sub-types go straight to their vehicle: a destination from the list, or Skip, which books the ride without one.
			Service(app, "minivan");
			// The minivan service selects the Minivan vehicle straight away.
			Assert.True(app.RunUntil(() => home.SelectedVehicle?.Name == "Minivan"));
			app.Page.FindByName<ListView>("DestinationSearchResults").SelectedItem = home.DropoffAddressSearchResults.First(a => a.FriendlyName == "Bell Centre");
			// Choosing Bell Centre from the destination list shows the selected vehicle type
			// panel.
			Assert.True(app.RunUntil(() => app.Page.FindByName<View>("SelectedVehicleType").IsVisible));
			Service(app, "wheelchair");
			Assert.True(app.RunUntil(() => home.SelectedVehicle?.Name == "Wheelchair"));
			Press(app.Page, "Skip");
			// Skip clears the destination and shows "not specified" instead of an address.
			Assert.Equal("not specified", home.DropoffAddressText);
			((IButtonController)app.Page.FindByName<Button>("ConfirmButton")).SendClicked();
			Assert.True(app.RunUntil(() => app.Server.Store.Orders.Any()));
			var wheelchairRide = app.Server.Store.Orders.Single();
			// The wheelchair service books vehicle type 3, and no dropoff latitude is sent because
			// the destination was skipped.
			Assert.Equal(3, wheelchairRide.VehicleTypeId);
			Assert.Null(wheelchairRide.DropOffLatitude);

			Service(app, "airport");
			// The airport service sets both the destination, the address booked as YUL, and the
			// Airport vehicle.
			Assert.True(app.RunUntil(() => home.DropoffAddress?.LocationBasedBookingCode == "YUL" && home.SelectedVehicle?.Name == "Airport"));

			home.CreateOrderCommand.Execute(null);
			Assert.True(app.RunUntil(() => app.Server.Store.Orders.Count == 2));
			// Last is the airport ride, since the wheelchair ride was stored first.
			var order = app.Server.Store.Orders.Last();
			Assert.Equal(4, order.VehicleTypeId);
			// The order goes to the airport's coordinates and uses vehicle type 4.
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
			// Waits until all four vehicle types carry an estimate for the Bell Centre route
			// before one is chosen.
			Assert.True(app.RunUntil(() => home.VehicleTypes.Count == 4 && home.VehicleTypes.All(v => !string.IsNullOrEmpty(v.EstimateText))));
			var minivan = home.VehicleTypes.Single(v => v.Name == "Minivan");
			home.SelectedVehicleCommand.Execute(minivan);

			// The expected fare comes from the Store's own Trip computation for the same pickup
			// and destination coordinates.
			var trip = app.Server.Store.Trip(home.PickupAddress.Latitude, home.PickupAddress.Longitude, bellCentre.Latitude, bellCentre.Longitude, 2);
			// The price is formatted with two decimals in the invariant culture, so a Trip price
			// of 12.5 must show as $12.50.
			Assert.Equal("$" + trip.Price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), home.SelectedEstimateText);
			// The minivan's surcharge text must mention its 5.00 service charge.
			Assert.Contains("5.00 service charge", home.SelectedSurchargeText);
			// The closest minivan, 201, waits about 1.3 km from the pickup: three minutes away.
			Assert.True(app.RunUntil(() => home.ClosestVehicleText == "03"));
		}

		[Fact]
		public void RideBookedWithAPromoCodeIsPaidWithTheCardOnFile()
		{
			// Start is held back until the payment setting below is changed.
			using var app = new AppDriver();
			// The company asks for the card's CVV at booking.
			app.Server.Store.Seed.PaymentSettings["AskForCVVAtBooking"] = true;
			// The app starts after the CVV setting is in place.
			app.Start();
			var card = CreateAccountWithCard(app).CreditCards.Single();
			var home = app.SignIn();
			// The promo toggle opens the promotions page.
			home.TogglePromoCommand.Execute(null);
			app.WaitFor<PromosView>();
			var promos = app.ViewModel<PromosViewModel>();
			promos.PromoCode = "WELCOME10";
			promos.UseCodeCommand.Execute(null);
			app.WaitFor<HomeView>();
			// The applied code shows as a label on the home page.
			Assert.Contains(AppDriver.Within(app.Page).OfType<Label>(), l => l.Text == "WELCOME10");

			ChooseAirportAndVehicle(app, home);
			// Cancelling the CVV prompt books nothing; with the CVV given, the ride is booked.
			home.ConfirmOrderCommand.Execute(null);
			// The first confirm asks for the CVV; the reply the driver gives by default declines
			// it.
			Assert.True(app.RunUntil(() => app.Said("Please provide the CVV")));
			// Lets any pending booking finish, so the empty order list proves nothing was sent.
			app.Idle();
			Assert.Empty(app.Server.Store.Orders);
			// From now on the prompt is answered with 123 and every other dialog with OK.
			app.Answer = request => request.Kind == Acr.UserDialogs.DialogKind.Prompt ? "123" : "OK";
			home.ConfirmOrderCommand.Execute(null);

			Assert.True(app.RunUntil(() => app.Server.Store.Orders.Any()));
			var request = app.Server.Store.Orders.Single().Request;
			Assert.Equal("WELCOME10", request.Str("PromoCode"));
			// Charge type 3, set on the account, is sent in the order's Settings.
			Assert.Equal(3, request.Get("Settings").Num("ChargeTypeId"));
			Assert.True(request.Get("Payment").Bool("PayWithCreditCard"));
			// The order names the default card by its id.
			Assert.Equal(card.CreditCardId, request.Get("Payment").Guid("CreditCardId"));
			// The seed's payment settings give two minutes after pickup to pay another way.
			Assert.Contains(app.Dialogs.ToList(), d => d.Title == "Card on file"
				&& d.Message == "Your card on file will be charged at the end of the ride. You have 2 minutes after pickup to pay another way instead.");
		}

		[Fact]
		public void ChargeAccountQuestionsAreAskedAndTheirAnswersSentWithTheOrder()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			// Charge type 2 is paired with the account and customer numbers the order must carry.
			account.Settings.ChargeTypeId = 2;
			account.Settings.AccountNumber = "1234";
			account.Settings.CustomerNumber = "5678";
			// Each prompt is answered with "Answer to " and its own message, so the answers
			// recorded in the order reveal which questions were asked, and in which order.
			app.Answer = request => request.Kind == Acr.UserDialogs.DialogKind.Prompt ? "Answer to " + request.Message : "OK";
			var home = app.SignIn();

			ChooseAirportAndVehicle(app, home);
			home.ConfirmOrderCommand.Execute(null);

			Assert.True(app.RunUntil(() => app.Server.Store.Orders.Any()));
			var request = app.Server.Store.Orders.Single().Request;
			Assert.Equal("1234", request.Get("Settings").Str("AccountNumber"));
			var answers = request.Get("QuestionsAndAnswers").AsArray().Select(q => q.Str("Answer"));
			// The two questions asked were Employee number and then Cost centre, in that order.
			Assert.Equal(new[] { "Answer to Employee number", "Answer to Cost centre" }, answers);
		}

		[Fact]
		public void ADayPickedOnThePickerSchedulesTheRideAndItsReminder()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			var home = app.SignIn();
			ChooseAirportAndVehicle(app, home);
			// A date two days ahead is used, so the ride is scheduled rather than immediate.
			var day = DateTime.Today.AddDays(2);

			// Setting the picker's Date must flow through the binding into the view model's
			// PickupDate.
			app.Page.FindByName<CustomDateTimePicker>("pckDate").Date = day;
			Assert.Equal(day, home.PickupDate);
			home.ConfirmOrderCommand.Execute(null);

			Assert.True(app.RunUntil(() => app.Server.Store.Orders.Any()));
			var order = app.Server.Store.Orders.Single();
			Assert.True(order.IsScheduled);
			Assert.Equal(day, order.PickupDate);
			// The cast assumes the registered notification service is a NotificationManager; it
			// throws otherwise.
			var notifications = (NotificationManager)DependencyService.Get<INotificationManager>();
			Assert.True(app.RunUntil(() => notifications.Scheduled.Any()));
			// Exactly one reminder is scheduled, and its title mentions the scheduled ride.
			Assert.Contains("scheduled a ride", notifications.Scheduled.Single().Title);
			// After booking, vehicle selection closes and the home view model's Count reads 1.
			Assert.True(app.RunUntil(() => home.Count == 1 && !home.ShowVehicleSelection));
		}

		[Fact]
		public void AnOrderTheServerFindsInvalidIsShownAndNotBooked()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			// A saved place the geocoder cannot find keeps no coordinates.
			account.Addresses.Add(new JsonObject { ["Id"] = Guid.NewGuid(), ["FriendlyName"] = "Cabin", ["FullAddress"] = "12 Chemin du Lac, Nowhere", ["AddressType"] = "2" });
			var home = app.SignIn();
			// Focusing the pickup lists the saved places, and Cabin is the only one, which Single
			// relies on.
			home.PickupFocusedCommand.Execute(null);
			Assert.True(app.RunUntil(() => home.PickupAddressSearchResults.Any()));
			home.SelectedPickupAddressCommand.Execute(new SelectedItemChangedEventArgs(home.PickupAddressSearchResults.Single(), 0));
			Assert.True(app.RunUntil(() => home.PickupAddress.FriendlyName == "Cabin"));
			home.SelectedDropoffAddressCommand.Execute(new SelectedItemChangedEventArgs(home.DropoffAddressSearchResults.First(a => a.LocationBasedBookingCode == "YUL"), 0));
			Assert.True(app.RunUntil(() => home.ShowVehicleSelection && home.VehicleTypes.Any()));
			home.SelectedVehicleCommand.Execute(home.VehicleTypes.First());

			home.ConfirmOrderCommand.Execute(null);

			// The server's message is shown to the rider, and no order is stored.
			Assert.True(app.RunUntil(() => app.Said("A pickup address is required.")));
			Assert.Empty(app.Server.Store.Orders);
		}

		[Fact]
		public void TheRideIsFollowedStepByStepAndTheRatingOpensWhenItIsDone()
		{
			using var app = new AppDriver();
			// The company counts distances in miles; its drivers have photos.
			app.Server.Store.ServerSettings["DistanceFormat"] = "Mile";
			// Every vehicle with a driver gets a photo url, so the driver photo is shown whichever
			// vehicle is assigned.
			foreach (var driver in app.Server.Store.Vehicles.Select(v => v.Driver).Where(d => d != null))
				driver.DriverPhotoUrl = "https://photos.example/driver.png";
			// The distance format and photos are set before the app starts.
			app.Start().CreateAccount();
			var home = app.SignIn();

			var order = BookUntilAssigned(app, home);
			// The assigned vehicle is found through the vehicle number stored on the order.
			var vehicle = app.Server.Store.Vehicles.Single(v => v.VehicleNumber == order.VehicleNumber);
			Assert.Equal(vehicle.Driver.FullName, home.DriverName);
			Assert.Equal($"{vehicle.Driver.VehicleMake} {vehicle.Driver.VehicleModel} - {vehicle.Driver.VehicleColor}", home.VehicleDetail);
			Assert.Equal(vehicle.Driver.VehicleRegistration, home.RegistrationPlates);
			Assert.True(home.IsMessageTaxiVisible);
			Assert.True(home.ShowDriverPhoto);

			// The status moves through Arrived and then In vehicle, each awaited in turn.
			Assert.True(app.RunUntil(() => home.OrderStatusText == "Arrived"));
			Assert.True(app.RunUntil(() => home.OrderStatusText == "In vehicle"));
			// The expected distance is measured with Xamarin.Essentials in miles between pickup
			// and dropoff; DropOffLatitude is nullable, so Value assumes a destination was set.
			var miles = Xamarin.Essentials.Location.CalculateDistance(order.PickupLatitude, order.PickupLongitude, order.DropOffLatitude.Value, order.DropOffLongitude.Value, Xamarin.Essentials.DistanceUnits.Miles);
			// The distance is shown with one decimal: 10.44 miles reads as 10.4, with "miles to
			// destination" as its unit.
			Assert.Equal(($"{miles:0.0}", "miles to destination"), (home.DistanceFromUser, home.OrderStatusUnit));
			// When the ride is done the rating page opens, and the home screen clears the driver
			// and hides the order status.
			app.WaitFor<RatingView>();
			Assert.Equal("", home.DriverName);
			Assert.False(home.ShowOrderStatus);
		}

		[Fact]
		public void CancellingTheRideReleasesTheVehicleAndTakesTheRidersFeedback()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			var home = app.SignIn();
			var order = BookUntilAssigned(app, home);

			Assert.True(home.ShowOrderCancelButton);
			// The command is used as the view model names it.
			home.OrderCancelCommad.Execute(null);

			Assert.True(app.RunUntil(() => home.ShowCancelledRideFeedback));
			// The server marks the order Cancelled.
			Assert.Equal(Store.Cancelled, order.IBSStatusId);
			// No vehicle keeps the cancelled order's id, so the vehicle is free again.
			Assert.DoesNotContain(app.Server.Store.Vehicles, v => v.OrderId == order.Id);
			var feedback = Overlay<CancelledRideFeedbackControl>(app);
			feedback.FindByName<Entry>("FeedbackCommentEntry").Text = "The driver went the wrong way";
			// The entry's text is bound to the view model's feedback comment.
			Assert.Equal("The driver went the wrong way", home.CancelledRideFeedbackComment);
			Press(feedback, "Submit");
			Assert.False(home.ShowCancelledRideFeedback);
			Assert.False(home.ShowOrderStatus);
			// Submitting logs an order_cancelled event carrying the order id and the comment.
			Assert.True(app.Printed($"[event] order_cancelled order_id={order.Id}, feedback_comment=The driver went the wrong way"));
			// The comment entry is emptied after submit.
			Assert.True(string.IsNullOrEmpty(feedback.FindByName<Entry>("FeedbackCommentEntry").Text));
		}

		[Fact]
		public void AMessageReachesTheAssignedDriver()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			var home = app.SignIn();
			var order = BookUntilAssigned(app, home);

			Assert.True(home.IsMessageTaxiVisible);
			home.DriverMessageText = "I am at the side door";
			home.MessageDriverCommand.Execute(null);

			// The text box is cleared once the message is sent, and the order records the message.
			Assert.True(app.RunUntil(() => home.DriverMessageText == ""));
			Assert.Contains("I am at the side door", order.DriverMessages);
		}

		[Fact]
		public void TheTipOfARideOnTheCardIsChanged()
		{
			using var app = new AppDriver().Start();
			CreateAccountWithCard(app);
			var home = app.SignIn();
			var order = BookUntilAssigned(app, home);

			// A ride paid by card on file allows its tip to be changed.
			Assert.True(home.CanChangeTip);
			home.ChangeTipCommand.Execute(null);
			Assert.True(home.ShowTipSelection);
			var tips = Overlay<ChangeTipControl>(app);
			// 20% is one of the choices in the tip picker.
			tips.FindByName<Picker>("Picklist").SelectedItem = "20%";
			Press(tips, "OK");

			Assert.False(home.ShowTipSelection);
			// The new tip reaches the server's order as a percent.
			Assert.True(app.RunUntil(() => order.TipPercent == 20));
		}

		[Fact]
		public void TheCardOnFileIsConfirmedOnBoardAndTheRideUnpaired()
		{
			using var app = new AppDriver().Start();
			CreateAccountWithCard(app);
			var home = app.SignIn();
			var order = BookUntilAssigned(app, home);

			// Once the ride is under way, the rider is asked to confirm the card on file.
			Assert.True(app.RunUntil(() => home.ShowConfirmCOF));
			var question = Overlay<QuestionControl>(app);
			// The question names the card by its last four digits.
			Assert.Contains("4242", question.FindByName<Label>("QuestionText").Text);
			Press(question, "Yes");
			// Yes confirms the card on the server's order.
			Assert.True(app.RunUntil(() => order.CofConfirmed));

			Assert.True(app.RunUntil(() => home.CanUnpair));
			home.UnpairCommand.Execute(null);

			// The company lets riders pay outside the app: the ride goes on, paid in the car.
			Assert.True(app.RunUntil(() => !order.IsPaired));
			// Charge type 1 is the one set on the order after unpairing, and the ride stays
			// active.
			Assert.Equal(1, order.ChargeTypeId);
			Assert.True(order.IsActive);
		}

		[Fact]
		public void TheFinishedRideIsRatedOnEachRatingType()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			// Signing in happens before the finished order is added, so the home screen does not
			// follow the order itself.
			app.SignIn();
			var order = new Order
			{
				Id = Guid.NewGuid(), AccountId = account.Id, IbsOrderId = app.Server.Store.NextIbsOrderId(), IBSStatusId = Store.Done, Status = Store.StatusCompleted,
				Request = new JsonObject { ["PickupAddress"] = AddressOf(app, "mcgill"), ["DropOffAddress"] = AddressOf(app, "yul") },
			};
			app.Server.Store.Orders.Add(order);

			// What the home screen does when the followed ride is done.
			_ = AppContainer.Resolve<INavigationService>().NavigateToAsync<RatingViewModel>(order.Id.ToString());
			app.WaitFor<RatingView>();
			var rating = app.ViewModel<RatingViewModel>();
			// Three rating types come from the server, in this order.
			Assert.True(app.RunUntil(() => rating.Ratings.Count == 3));
			Assert.Equal(new[] { "Driver courtesy", "Vehicle cleanliness", "Punctuality" }, rating.Ratings.Select(r => r.Prompt));
			// The rider taps a star of each rating; each control reports its change once.
			var controls = AppDriver.Within<ListView>(app.Page).Single().TemplatedItems.Select(c => AppDriver.Within<RatingControl>(((ViewCell)c).View).Single()).ToList();
			var changes = new List<(double, double)>();
			// The handlers record every change, so the assert below also proves each tap reports
			// exactly once.
			controls.ForEach(c => c.ValueChanged += (sender, e) => changes.Add((e.OldValue, e.NewValue)));
			foreach (var (control, star) in controls.Zip(new[] { 5, 4, 3 }))
			{
				// The stars are Grids in order, so star n is at index n - 1: five stars taps index
				// 4.
				var grid = AppDriver.Within<Grid>(control).ElementAt(star - 1);
				((TapGestureRecognizer)grid.GestureRecognizers.Single()).SendTapped(grid);
			}
			// Each control starts from 0 and moves to its tapped star.
			Assert.Equal(new[] { (0d, 5d), (0d, 4d), (0d, 3d) }, changes);
			rating.Notes = "Smooth ride";
			rating.SaveCommand.Execute(null);

			app.WaitFor<HomeView>();
			Assert.True(app.RunUntil(() => order.Rating != null));
			Assert.Equal("Smooth ride", order.Rating.Str("Note"));
			// The saved rating holds the note and the three scores in order.
			Assert.Equal(new double?[] { 5, 4, 3 }, order.Rating.Get("RatingScores").AsArray().Select(r => r.Num("Score")));
		}
	}
}
