/*
 * Drives the rider's account screens end to end: each test starts the app with AppDriver, creates
 * an account on the server, signs in, then moves through the app by menu, tap and command while
 * checking both the page state and the server's Store records. Rides are booked through the
 * resolved IOrderService by Book and advanced by polling their status in Ride, so the history and
 * scheduled lists have data without going through the booking screens. The helpers find labels and
 * buttons inside ViewCells, open setting editors the way a row tap does, and wait for list reloads
 * so the next step sees fresh data. Most checks sit inside RunUntil because the view models load
 * asynchronously. Changes made to app.Server.Store or to the account before SignIn decide what the
 * app reads when it loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Controls;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels;
using BeltaFen.Core.Views;
using BeltaFen.Start.Platform;
using JudoDotNetXamarin;
using Xamarin.Forms;
using Xunit;
using Address = BeltaFen.Core.Models.Address;
using Place = BeltaFen.Server.Place;
using static BeltaFen.Server.JsonRead;
using Store = BeltaFen.Server.Store;

namespace BeltaFen.Tests
{
	// The account and information jobs, each driven as a user would, from the
	// program's own start against the Server stand-in.
	public class AccountJobTests
	{
		/// <summary>
		/// Resolved on every use, so it always reaches the order service registered for the app
		/// that is currently started.
		/// </summary>
		static IOrderService Orders => AppContainer.Resolve<IOrderService>();

		/// <summary>Books a ride through the app's own order service, as the booking path sends it.</summary>
		static Guid Book(Place from, Place to, DateTime? pickupDate = null)
		{
			// Copies only the place's name, full address and coordinates into the app's Address;
			// street parts stay unset, which is why the scheduled-ride detail later shows the
			// whole address line.
			Address address(Place p) => new Address { FriendlyName = p.Name, FullAddress = p.FullAddress, Latitude = p.Latitude, Longitude = p.Longitude };
			// A new Guid per call makes every booking a distinct order; the scheduled-rides test
			// books two rides with a pickup date and one without, and expects only the dated two
			// in its list.
			var request = new CreateOrderRequest
			{
				Id = Guid.NewGuid(), PickupAddress = address(from), DropOffAddress = address(to), PickupDate = pickupDate,
				Settings = new BookingSettings { Name = "Ada Rider", Phone = "5145550100", Passengers = 1, ChargeTypeId = 1, VehicleTypeId = 1 },
			};
			// Runs the async call on a pool thread and blocks the test until it completes, then
			// returns the OrderId from its result.
			return Task.Run(() => Orders.CreateOrder(request)).GetAwaiter().GetResult().OrderId;
		}

		/// <summary>Follows the ride's status as the app polls it: each poll moves it a step, to done.</summary>
		static void Ride(Guid orderId)
		{
			// Four polls, one step each, take a fresh ride to done; the history test then expects
			// "Completed" on these rides.
			for (var step = 0; step < 4; step++)
				Task.Run(() => Orders.GetOrderStatus(orderId)).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Casts to ViewCell, so any other cell kind throws; Single fails unless exactly one label
		/// in the cell has that StyleId.
		/// </summary>
		static string Text(Cell cell, string styleId) => AppDriver.Within<Label>(((ViewCell)cell).View).Single(l => l.StyleId == styleId).Text;

		/// <summary>
		/// Same lookup as Text, but for the one button in the cell whose text matches.
		/// </summary>
		static Button ButtonIn(Cell cell, string text) => AppDriver.Within<Button>(((ViewCell)cell).View).Single(b => b.Text == text);

		/// <summary>Opens the editor of a settings row, as a tap on the row does.</summary>
		static EditSettingViewModel EditSetting(AppDriver app, string name)
		{
			// The settings list loads asynchronously, so the wait must come before the row is
			// searched.
			var settings = app.WaitFor<SettingsView>().BindingContext as SettingsViewModel;
			Assert.True(app.RunUntil(() => settings.Settings != null));
			// Flattens the grouped settings; Single fails if the name is missing or appears in
			// more than one group.
			var item = settings.Settings.SelectMany(g => g).Single(i => i.SettingName == name);
			// Runs the tap command directly, with the row as the tapped item and no group.
			settings.SettingItemTappedCommand.Execute(new ItemTappedEventArgs(null, item));
			app.WaitFor<EditSettingView>();
			// Returns the view model of the editor page that has just become current.
			return app.ViewModel<EditSettingViewModel>();
		}

		/// <summary>
		/// Every step is null-conditional, so this gives null while the settings page or its list
		/// isn't loaded yet and can be polled inside RunUntil without throwing.
		/// </summary>
		static SettingsItem Row(AppDriver app, string name) =>
			app.ViewModel<SettingsViewModel>()?.Settings?.SelectMany(g => g).SingleOrDefault(i => i.SettingName == name);

		/// <summary>Adds a card on the payment page through the card form and the tokenizer.</summary>
		static void AddCardThroughTheForm(AppDriver app, string number)
		{
			// The payment page has to be current already; its "Add Card" button opens the card
			// form.
			var payment = app.WaitFor<EditPaymentSettingView>();
			AppDriver.Within<Button>(payment).Single(b => b.Text == "Add Card").SendClicked();
			app.WaitFor<EditCreditCardUpdatedView>();
			var card = app.ViewModel<EditCreditCardUpdatedViewModel>();
			// Every form field gets a value the form accepts, so SaveCreditCardCommand goes
			// through the tokenizer and returns to the payment page, and the final wait marks the
			// save as finished.
			card.CreditCardName.Value = "Ada Rider";
			card.CreditCardNumber.Value = number;
			card.CreditCardExpiryDate.Value = "1230";
			card.CreditCardZipCode.Value = "H3A 0G4";
			card.CreditCardCVV.Value = "123";
			card.SaveCreditCardCommand.Execute(null);
			app.WaitFor<EditPaymentSettingView>();
		}

		/// <summary>
		/// Opens settings from the menu and taps the charge-type row, which leads to the payment
		/// editor.
		/// </summary>
		static EditPaymentSettingViewModel OpenPaymentSettings(AppDriver app)
		{
			app.OpenFromMenu(MenuItemType.Settings);
			var settings = app.WaitFor<SettingsView>().BindingContext as SettingsViewModel;
			Assert.True(app.RunUntil(() => settings.Settings != null));
			settings.SettingItemTappedCommand.Execute(new ItemTappedEventArgs(null, Row(app, "ChargeTypeId")));
			app.WaitFor<EditPaymentSettingView>();
			var payment = app.ViewModel<EditPaymentSettingViewModel>();
			// Waits until the card list has loaded, so callers can count and compare cards
			// straight away.
			Assert.True(app.RunUntil(() => payment.CreditCards.Value != null));
			return payment;
		}

		/// <summary>
		/// Activates the toolbar item through IMenuItemController, the same path a tap on the
		/// toolbar takes; Single fails if the page has no "Save" item or more than one.
		/// </summary>
		static void Save(Page page) => ((IMenuItemController)page.ToolbarItems.Single(t => t.Text == "Save")).Activate();

		/// <summary>
		/// Twelve orders in all: one no-show booked first, then eleven completed rides. History
		/// pages in tens, newest first, so the first page shows rides[10] down to rides[1], and the
		/// second holds rides[0] and then the no-show.
		/// </summary>
		[Fact]
		public void HistoryListsRidesNewestFirstPagesOnScrollShowsFareAndNoShowDeletesAndRebooks()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			app.SignIn();
			var places = app.Server.Store.Seed.Places;
			var noShowId = Book(places[0], places[1]);
			var noShow = app.Server.Store.Orders.Single(o => o.Id == noShowId);
			// The no-show is made by editing the server's record directly; both the dispatch
			// status and the order status are set.
			noShow.IBSStatusId = Store.NoShow;
			noShow.Status = Store.StatusCanceled;
			// Ride i goes from places[i] to places[i + 1], so the seed must hold at least 12
			// places.
			var rides = Enumerable.Range(0, 11).Select(i => Book(places[i], places[i + 1])).ToList();
			rides.ForEach(Ride);

			app.OpenFromMenu(MenuItemType.History);
			app.WaitFor<HistoryView>();
			var history = app.ViewModel<HistoryViewModel>();
			Assert.True(app.RunUntil(() => history.Data.Count == 10));
			// Reversing the booking order and taking ten gives rides[10] through rides[1], the
			// expected first page.
			Assert.Equal(rides.AsEnumerable().Reverse().Take(10), history.Data.Select(o => o.Id));

			// Opened again, it lists from the newest ride once more.
			app.OpenFromMenu(MenuItemType.Ride);
			app.WaitFor<HomeView>();
			app.OpenFromMenu(MenuItemType.History);
			app.WaitFor<HistoryView>();
			// Idle lets the reload started when the page appears again finish before the order is
			// checked.
			app.Idle();
			Assert.Equal(rides.AsEnumerable().Reverse().Take(10), history.Data.Select(o => o.Id));

			// Scrolling to the end of the list loads the next page.
			var list = AppDriver.Within<ListView>(app.Page).Single();
			// Sending the appearing event for every cell, the last included, is what asks for the
			// next page.
			foreach (var cell in list.TemplatedItems.ToList())
				list.SendCellAppearing(cell);
			// 12 = the first page's 10 + rides[0] + the no-show.
			Assert.True(app.RunUntil(() => history.Data.Count == 12));
			var cells = list.TemplatedItems.ToList();
			// rides[0] is the oldest completed ride, so it lands in cell 10, just ahead of the
			// no-show in cell 11, whose fare shows "N/A".
			var fare = app.Server.Store.Orders.Single(o => o.Id == rides[0]).Fare;
			Assert.Equal("Completed", Text(cells[0], "orderStatus"));
			// The fare is formatted as currency in the current culture, so the expected text
			// follows the machine's culture.
			Assert.Equal($"{fare:C}", Text(cells[10], "fareAmount"));
			Assert.Equal("No show", Text(cells[11], "orderStatus"));
			Assert.Equal("N/A", Text(cells[11], "fareAmount"));

			// A ride the server no longer holds can't be deleted, and the app says so.
			app.Server.Store.Orders.RemoveAll(o => o.Id == rides[9]);
			ButtonIn(cells[1], "Delete").SendClicked();
			Assert.True(app.RunUntil(() => app.Said("Error occured while deleting the ride")));

			// cells[0] shows rides[10]. The count drops to 10, not 11, because the list is
			// reloaded from the server, which no longer holds rides[9] either.
			ButtonIn(cells[0], "Delete").SendClicked();
			Assert.True(app.RunUntil(() => history.Data.Count == 10 && history.Data.All(o => o.Id != rides[10])));
			Assert.DoesNotContain(app.Server.Store.Orders, o => o.Id == rides[10]);

			// After that reload the first row is rides[8], the newest ride left.
			var rebooked = history.Data.First();
			ButtonIn(list.TemplatedItems.First(), "Rebook trip").SendClicked();
			var home = app.WaitFor<HomeView>().ViewModel;
			// Rebooking fills the home screen: the drop-off is compared by full address and the
			// pickup by friendly name.
			Assert.True(app.RunUntil(() => home.DropoffAddress?.FullAddress == rebooked.DropOffAddress.FullAddress
				&& home.PickupAddress?.FriendlyName == rebooked.PickupAddress.FriendlyName));
		}

		[Fact]
		public void ScheduledRidesAreListedAndCancelledFromTheListOrTheDetailAfterAsking()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			app.SignIn();
			var places = app.Server.Store.Seed.Places;
			// Two rides are booked one and two days ahead and one for now; only the dated two
			// count as scheduled.
			var rides = new[] { Book(places[0], places[1], DateTime.Now.AddDays(1)), Book(places[2], places[3], DateTime.Now.AddDays(2)) };
			Book(places[4], places[5]);

			app.OpenFromMenu(MenuItemType.ScheduledRides);
			app.WaitFor<ScheduledRidesView>();
			var scheduled = app.ViewModel<ScheduledRidesViewModel>();
			Assert.True(app.RunUntil(() => scheduled.ScheduledOrders.Count == 2));
			var list = AppDriver.Within<ListView>(app.Page).Single();

			// Finds the cell whose bound OrderStatusDetail is rides[0] and activates its "Cancel"
			// context action, as a long-press menu would.
			var cancel = list.TemplatedItems.First(c => ((OrderStatusDetail)c.BindingContext).OrderId == rides[0]).ContextActions.Single(m => m.Text == "Cancel");
			((IMenuItemController)cancel).Activate();
			Assert.True(app.RunUntil(() => scheduled.ScheduledOrders.Count == 1));
			// The count drop together with the recorded Confirm dialog shows that the cancel went
			// through only after the rider was asked.
			Assert.Contains(app.Dialogs.ToList(), d => d.Kind == Acr.UserDialogs.DialogKind.Confirm && d.Message.StartsWith("Are you sure you want to cancel your ride"));
			Assert.Equal(Store.Cancelled, app.Server.Store.Orders.Single(o => o.Id == rides[0]).IBSStatusId);

			// After the first cancel, row 0 is rides[1].
			list.NotifyRowTapped(0, list.TemplatedItems[0]);
			app.WaitFor<ScheduledRideDetailView>();
			var detail = app.ViewModel<ScheduledRideDetailViewModel>();
			Assert.True(app.RunUntil(() => detail.Order?.Id == rides[1]));
			// The addresses were chosen from a search: they have no street parts, so their whole line shows.
			var shown = AppDriver.Within<Label>(app.Page).Select(l => l.Text).ToList();
			Assert.Contains(places[2].FullAddress, shown);
			Assert.Contains(places[3].FullAddress, shown);
			// Cancelling from the detail page returns to the list, which then reloads empty, and
			// the server marks this order cancelled too.
			detail.CancelCommand.Execute(null);
			app.WaitFor<ScheduledRidesView>();
			Assert.True(app.RunUntil(() => scheduled.ScheduledOrders.Count == 0));
			Assert.Equal(Store.Cancelled, app.Server.Store.Orders.Single(o => o.Id == rides[1]).IBSStatusId);
		}

		[Fact]
		public void PromotionsAreListedWithExpiryAndTheChosenCodeShowsOnTheHomeScreen()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			app.SignIn();

			app.OpenFromMenu(MenuItemType.Promos);
			app.WaitFor<PromosView>();
			var list = AppDriver.Within<ListView>(app.Page).Single();
			// The seed offers two promotions; the wait covers the asynchronous load of the list.
			Assert.True(app.RunUntil(() => list.TemplatedItems.Count == 2));
			var welcome = (ViewCell)list.TemplatedItems.Single(c => ((Promotion)c.BindingContext).Code == "WELCOME10");
			// The cell shows the promotion's expiry as a long date after "Expires".
			Assert.Contains(AppDriver.Within<Label>(welcome.View), l => l.Text == "Expires December 31, 2035");

			// Tapping the row is what makes its "Use this promotion" button visible, as the next
			// assert checks.
			list.NotifyRowTapped(list.TemplatedItems.IndexOf(welcome), welcome);
			var use = AppDriver.Within<Button>(welcome.View).Single(b => b.Text == "Use this promotion");
			Assert.True(use.IsVisible);
			use.SendClicked();
			app.WaitFor<HomeView>();
			// Choosing the promotion returns to home, which shows the code as label text.
			Assert.Contains(AppDriver.Within<Label>(app.Page), l => l.Text == "WELCOME10");
		}

		[Fact]
		public void SettingsShowTheProfileAndSaveEachEditOnTheServer()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			app.SignIn();
			app.OpenFromMenu(MenuItemType.Settings);
			app.WaitFor<SettingsView>();
			// The name row is polled because the settings load after the page appears; the phone
			// row shows the ten stored digits grouped, with the area code in brackets.
			Assert.True(app.RunUntil(() => Row(app, "Name")?.Text == "Ada Rider"));
			Assert.Equal("ada@example.com", Row(app, "Email").Text);
			Assert.Equal("(514) 555-0100", Row(app, "Phone").Text);

			var edit = EditSetting(app, "Name");
			// An empty name fails validation on the page: nothing is sent, so the account keeps
			// its old name.
			edit.SettingValue.Value = "";
			edit.SaveCommand.Execute(null);
			app.Idle();
			// Errors must hold exactly this one message.
			Assert.Equal(new[] { "Name is required." }, edit.SettingValue.Errors);
			Assert.Equal("Ada Rider", account.Settings.Name);
			edit.SettingValue.Value = "Ada Lovelace";
			edit.SaveCommand.Execute(null);
			Assert.True(app.RunUntil(() => Row(app, "Name")?.Text == "Ada Lovelace"));
			Assert.Equal("Ada Lovelace", account.Settings.Name);

			edit = EditSetting(app, "Email");
			edit.SettingValue.Value = "ada.lovelace@example.com";
			edit.SaveCommand.Execute(null);
			Assert.True(app.RunUntil(() => Row(app, "Email")?.Text == "ada.lovelace@example.com"));
			Assert.Equal("ada.lovelace@example.com", account.Email);

			// The tip editor loads its choices into StringValues first, so the wait comes before a
			// value is picked.
			edit = EditSetting(app, "DefaultTipPercent");
			Assert.True(app.RunUntil(() => edit.StringValues != null));
			edit.SettingValue.Value = "20%";
			edit.SaveCommand.Execute(null);
			Assert.True(app.RunUntil(() => Row(app, "DefaultTipPercent")?.Text == "Default tip amount: 20%"));
			// The picked text "20%" is saved as the integer 20, and the row shows it after a fixed
			// prefix.
			Assert.Equal(20, account.DefaultTipPercent);

			edit = EditSetting(app, "VehicleTypeId");
			Assert.True(app.RunUntil(() => edit.StringValues?.Count > 0));
			edit.SettingValue.Value = "Minivan";
			// Choosing the vehicle type by its name and running SelectedValueCommand sets MaxValue
			// from that type, here 6 passengers.
			edit.SelectedValueCommand.Execute(null);
			Assert.Equal(6, edit.MaxValue);
			edit.RangeValue = 5;
			edit.SaveCommand.Execute(null);
			// The row joins the type name and the passenger count; the server stores the type's id
			// (2 for Minivan) and 5 passengers.
			Assert.True(app.RunUntil(() => Row(app, "VehicleTypeId")?.Text == "Minivan Passengers: 5"));
			Assert.Equal(2, account.Settings.VehicleTypeId);
			Assert.Equal(5, account.Settings.Passengers);

			// A new phone number has to be confirmed again, so the rider is signed out.
			edit = EditSetting(app, "Phone");
			// Entered with spaces, the number is stored as digits only, as the check after
			// sign-out shows.
			edit.SettingValue.Value = "514 555 0199";
			edit.SaveCommand.Execute(null);
			app.WaitFor<LoginView>();
			Assert.Equal("5145550199", account.Phone);
		}

		[Fact]
		public void SettingsShowAPhoneStoredWithSpacesAndAVehicleTypeNoLongerOffered()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			// Both changes are made on the server's account before sign-in, so the app loads them
			// as stored.
			account.Phone = "514 555 0100";
			account.Settings.VehicleTypeId = 99;
			app.SignIn();
			app.OpenFromMenu(MenuItemType.Settings);
			app.WaitFor<SettingsView>();

			// A phone stored with spaces is shown unchanged, not regrouped as the ten-digit form
			// is.
			Assert.True(app.RunUntil(() => Row(app, "Phone")?.Text == "514 555 0100"));
			// Vehicle id 99 matches no offered type, so the name part is empty and the text starts
			// with a space.
			Assert.Equal(" Passengers: 1", Row(app, "VehicleTypeId").Text);
		}

		[Fact]
		public void PasswordChangeWithTheCurrentPasswordSignsOutAndTheNewOneSignsIn()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			app.SignIn();
			app.OpenFromMenu(MenuItemType.Settings);

			var edit = EditSetting(app, "Change Password");
			// The current password must match the one the account was created with.
			edit.OldPassword.Value = "Secret123";
			edit.Password.Value = "Better456";
			// A confirmation that differs from the new password is refused on the page.
			edit.ConfirmPassword.Value = "Better465";
			edit.SaveCommand.Execute(null);
			app.Idle();
			// The mismatch is caught on the page: Errors holds just this message and the server's
			// password is unchanged.
			Assert.Equal(new[] { "Passwords must match." }, edit.ConfirmPassword.Errors);
			Assert.Equal("Secret123", account.Password);
			edit.ConfirmPassword.Value = "Better456";
			edit.SaveCommand.Execute(null);

			// A successful change signs the rider out; only the new password then works for
			// SignIn.
			app.WaitFor<LoginView>();
			Assert.Equal("Better456", account.Password);
			app.SignIn(password: "Better456");
		}

		[Fact]
		public void PasswordChangeWithAWrongCurrentPasswordIsRefused()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			app.SignIn();
			app.OpenFromMenu(MenuItemType.Settings);

			var edit = EditSetting(app, "Change Password");
			edit.OldPassword.Value = "Wrong123";
			edit.Password.Value = "Better456";
			edit.ConfirmPassword.Value = "Better456";
			// The confirmation matches, so the request reaches the server, which refuses the wrong
			// current password.
			edit.SaveCommand.Execute(null);

			Assert.True(app.RunUntil(() => app.Said("An error occured saving your setting")));
			// After the error the app goes back to the settings list.
			app.WaitFor<SettingsView>();
			// The loading overlay must be hidden again after the failed save.
			Assert.False(((LoadingPageService)DependencyService.Get<ILoadingPageService>()).Overlay.IsShown);
			Assert.Equal("Secret123", account.Password);
		}

		[Fact]
		public void CardsAreAddedThroughTheTokenizerLabelledMadeDefaultDeletedAndChosenForPayment()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			app.SignIn();
			var payment = OpenPaymentSettings(app);
			var page = app.Page;
			var list = AppDriver.Within<ListView>(page).Single();

			AddCardThroughTheForm(app, "4242424242424242");
			AddCardThroughTheForm(app, "5555555555554444");
			Assert.True(app.RunUntil(() => list.TemplatedItems.Count == 2));
			// Cards keep the order they were added in; the last four digits and the brand come
			// from the tokenizer.
			Assert.Equal(new[] { "4242", "4444" }, account.CreditCards.Select(c => c.Last4Digits));
			Assert.Equal(new[] { "Visa", "MasterCard" }, account.CreditCards.Select(c => c.CreditCardCompany));
			// Every saved card holds a non-empty token from the tokenizer.
			Assert.All(account.CreditCards, c => Assert.False(string.IsNullOrEmpty(c.Token)));

			var mastercard = account.CreditCards[1];
			// Shown reads payment.CreditCards again on every call, so each poll sees the list as
			// it is after any reload.
			CreditCard Shown() => payment.CreditCards.Value.Single(c => c.CreditCardId == mastercard.CreditCardId);
			// Row 1 is the second card added, the one held in mastercard.
			list.NotifyRowTapped(1, list.TemplatedItems[1]);
			app.WaitFor<EditCreditCardView>();
			var card = app.ViewModel<EditCreditCardViewModel>();
			card.Label.Value = "Personal";
			card.SaveCommand.Execute(null);
			app.WaitFor<EditPaymentSettingView>();
			// The new label has to appear both in the reloaded list and on the server's card.
			Assert.True(app.RunUntil(() => Shown().Label == "Personal"));
			Assert.Equal("Personal", mastercard.Label);

			list.NotifyRowTapped(1, list.TemplatedItems[1]);
			app.WaitFor<EditCreditCardView>();
			app.ViewModel<EditCreditCardViewModel>().DefaultCommand.Execute(null);
			app.WaitFor<EditPaymentSettingView>();
			// The server's card becomes the default first; the list is then polled until exactly
			// one card is default and it is this one.
			Assert.True(app.RunUntil(() => mastercard.IsDefault));
			Assert.True(app.RunUntil(() => payment.CreditCards.Value.Count(c => c.IsDefault) == 1 && Shown().IsDefault));

			// Finds the first card's cell by its last four digits and activates its "Delete"
			// context action.
			var delete = list.TemplatedItems.First(c => ((CreditCard)c.BindingContext).Last4Digits == "4242").ContextActions.Single(m => m.Text == "Delete");
			((IMenuItemController)delete).Activate();
			Assert.True(app.RunUntil(() => payment.CreditCards.Value.Count == 1));
			Assert.Equal("4444", Assert.Single(account.CreditCards).Last4Digits);

			// Picking the card-on-file charge type by its display text and saving returns to
			// settings.
			page.FindByName<Picker>("ValuePicker").SelectedItem = ChargeTypes.CardOnFile.Display;
			Save(page);
			app.WaitFor<SettingsView>();
			Assert.True(app.RunUntil(() => account.Settings.ChargeTypeId == ChargeTypes.CardOnFile.Id));
			// The row detail names the one remaining card by its last four digits.
			Assert.True(app.RunUntil(() => Row(app, "ChargeTypeId")?.Detail == "Card on file with card ending with 4444"));
		}

		[Fact]
		public void WithJudopayACardIsAddedThroughTheJudoPage()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			// The payment mode is set in the seed before sign-in, so the app reads it when it
			// loads; "Add Card" then opens RegisterCardPage instead of the app's own card form.
			app.Server.Store.Seed.PaymentSettings["PaymentMode"] = (int)PaymentMethod.Judopay;
			app.SignIn();
			var payment = OpenPaymentSettings(app);

			AppDriver.Within<Button>(app.Page).Single(b => b.Text == "Add Card").SendClicked();
			var judo = app.WaitFor<RegisterCardPage>();
			// The number is entered with spaces and the expiry as month, slash and two-digit year.
			judo.CardNumberEntry.Text = "4111 1111 1111 1111";
			judo.ExpiryDateEntry.Text = "12/30";
			judo.SecurityCodeEntry.Text = "737";
			judo.SubmitButton.SendClicked();

			app.WaitFor<EditPaymentSettingView>();
			Assert.True(app.RunUntil(() => payment.CreditCards.Value.Count == 1));
			var card = Assert.Single(account.CreditCards);
			// The saved card has the last four digits, the month, the year widened to four digits
			// and the brand.
			Assert.Equal(("1111", "12", "2030", "Visa"), (card.Last4Digits, card.ExpirationMonth, card.ExpirationYear, card.CreditCardCompany));
			// Adding the card also switches the chosen charge type to card on file.
			Assert.Equal(ChargeTypes.CardOnFile.Display, payment.SettingValue.Value);
		}

		[Fact]
		public void ChargeAccountIsSavedOnlyWithAnAccountAndCustomerNumberTheServerKnows()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			app.SignIn();
			OpenPaymentSettings(app);
			var page = app.Page;
			page.FindByName<Picker>("ValuePicker").SelectedItem = ChargeTypes.Account.Display;
			// Picking the account charge type shows the ChargeAccounts block; its first entry is
			// the account number and its second the customer number.
			Assert.True(page.FindByName<StackLayout>("ChargeAccounts").IsVisible);
			var entries = AppDriver.Within<Entry>(page.FindByName<StackLayout>("ChargeAccounts")).ToList();

			entries[0].Text = "1234";
			entries[1].Text = "9999";
			Save(page);
			// The server knows no account with this pair, so the save is refused with this
			// message.
			Assert.True(app.RunUntil(() => app.Said("Invalid Charge Account/Customer Number combo.")));
			app.Idle();
			// A refused save keeps the payment page open and leaves the charge type at 1.
			Assert.Same(page, app.Page);
			Assert.Equal(1, account.Settings.ChargeTypeId);

			// 1234 with 5678 is a pair the server knows: the save goes through, the page returns
			// to settings and the account stores type 2 with both numbers.
			entries[1].Text = "5678";
			Save(page);
			app.WaitFor<SettingsView>();
			Assert.Equal((2, "1234", "5678"), (account.Settings.ChargeTypeId, account.Settings.AccountNumber, account.Settings.CustomerNumber));
		}

		/// <summary>
		/// Saves on the address editor and waits for the reloads that follow: the address list's
		/// (one on the editor's message, one as the list page appears again) and the settings
		/// page's. A reload still under way would put the old list back in the cache.
		/// </summary>
		static void SaveAddress(AppDriver app, SettingsViewModel settings, Func<AddressListViewModel, bool> saved)
		{
			// The settings list reference is kept so that a reload can be seen as a new list
			// object.
			var before = settings.Settings;
			// The handler counts assignments to Addresses on the AddressListViewModel instance the
			// container returns.
			var list = AppContainer.Resolve<AddressListViewModel>();
			var reloads = 0;
			// Only changes to Addresses count; other property changes add 0.
			System.ComponentModel.PropertyChangedEventHandler reloaded = (sender, e) => reloads += e.PropertyName == nameof(list.Addresses) ? 1 : 0;
			list.PropertyChanged += reloaded;
			app.ViewModel<EditAddressViewModel>().SaveCommand.Execute(null);
			app.WaitFor<AddressListView>();
			// Needs both reloads, the caller's saved check and a replaced settings list before
			// returning.
			Assert.True(app.RunUntil(() => reloads == 2 && saved(list) && settings.Settings != before));
			// Unsubscribing means the next save counts its reloads from zero.
			list.PropertyChanged -= reloaded;
		}

		/// <summary>Adds a favourite address on the address page: search, pick a result, name it, save.</summary>
		static void AddAddress(AppDriver app, SettingsViewModel settings, string search, string name, AddressTypes type)
		{
			app.WaitFor<AddressListView>();
			app.ViewModel<AddressListViewModel>().AddCommand.Execute(null);
			var page = app.WaitFor<EditAddressView>();
			var edit = app.ViewModel<EditAddressViewModel>();
			// The page's entries: the name, then the address.
			AppDriver.Within<Entry>(page).ElementAt(1).Text = search;
			Assert.True(app.RunUntil(() => edit.Addresses.Any()));
			var results = AppDriver.Within<ListView>(page).Single();
			// Selecting a result makes the editor fill in the full address; IsBusy stays set until
			// that finishes.
			results.SelectedItem = edit.Addresses.First();
			Assert.True(app.RunUntil(() => !edit.IsBusy && edit.FullAddress.IsValid));
			edit.FriendlyName.Value = name;
			// The type is stored as its int value; Home and Work types decide which of the
			// account's home and work ids point at the address.
			edit.AddressType = (int)type;
			SaveAddress(app, settings, list => list.Addresses.Any(a => a.FriendlyName == name));
		}

		[Fact]
		public void FavouriteAddressesAreAddedBySearchSetAsHomeOrWorkEditedAndDeleted()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			app.SignIn();
			app.OpenFromMenu(MenuItemType.Settings);
			var settings = app.WaitFor<SettingsView>().BindingContext as SettingsViewModel;
			Assert.True(app.RunUntil(() => settings.Settings != null));
			// Tapping the Addresses row opens the address list, which starts empty for a new
			// account.
			settings.SettingItemTappedCommand.Execute(new ItemTappedEventArgs(null, Row(app, "Addresses")));
			var list = app.WaitFor<AddressListView>().BindingContext as AddressListViewModel;
			Assert.Empty(list.Addresses);

			AddAddress(app, settings, "Old Port", "Home", AddressTypes.Home);
			AddAddress(app, settings, "Bell Centre", "Office", AddressTypes.Work);
			Assert.True(app.RunUntil(() => list.Addresses.Count == 2));
			var home = list.Addresses.Single(a => a.FriendlyName == "Home");
			var office = list.Addresses.Single(a => a.FriendlyName == "Office");
			// Saving with the Home and Work types sets the account's HomeAddressId and
			// WorkAddressId to the new addresses' ids.
			Assert.Equal((home.Id, office.Id), (account.HomeAddressId, account.WorkAddressId));
			// The street comes from the picked search result, and the address has coordinates.
			Assert.Equal(("Rue de la Commune O", true), (home.Street, home.HasLatLng));
			// The icon follows the address type.
			Assert.Equal(("home", "city"), (home.Icon, office.Icon));

			var listView = AppDriver.Within<ListView>(app.Page).Single();
			// Selecting a row opens its editor, which loads the stored type asynchronously.
			listView.SelectedItem = office;
			app.WaitFor<EditAddressView>();
			var edit = app.ViewModel<EditAddressViewModel>();
			Assert.True(app.RunUntil(() => edit.AddressType == (int)AddressTypes.Work));
			edit.FriendlyName.Value = "Arena";
			// A place picked from the search moves this address; it adds no other. (The page has
			// searched its own address first.)
			Assert.True(app.RunUntil(() => edit.Addresses.Any()));
			AppDriver.Within<Entry>(app.Page).ElementAt(1).Text = "Atwater";
			Assert.True(app.RunUntil(() => edit.Addresses.Any(a => a.FriendlyName == "Atwater Market")));
			AppDriver.Within<ListView>(app.Page).Single().SelectedItem = edit.Addresses.Single(a => a.FriendlyName == "Atwater Market");
			Assert.True(app.RunUntil(() => !edit.IsBusy && edit.FullAddress.IsValid));
			// The list reloads from the server (the edit changed the row's own address at once).
			SaveAddress(app, settings, _ => list.Addresses.Any(a => a.FriendlyName == "Arena" && a != office));
			// Still two addresses on the server: the edit moved and renamed the office address
			// instead of adding one.
			Assert.Equal(2, account.Addresses.Count);
			Assert.Equal("Arena", account.Addresses.Single(a => a.Guid("Id") == office.Id).Str("FriendlyName"));
			Assert.Equal("Atwater Market", account.Addresses.Single(a => a.Guid("Id") == office.Id).Str("FullAddress"));

			// Delete is the only context action on an address cell.
			var delete = listView.TemplatedItems.First(c => ((Address)c.BindingContext).Id == home.Id).ContextActions.Single();
			((IMenuItemController)delete).Activate();
			Assert.True(app.RunUntil(() => list.Addresses.Count == 1));
			// Deleting the home address clears HomeAddressId and leaves the work id alone.
			Assert.Null(account.HomeAddressId);
			Assert.Equal(office.Id, account.WorkAddressId);
		}

		[Fact]
		public void NotificationSettingsMergeTheCompanysAndTheUsersAndSaveAChange()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			// With the company's NoShowPush set to null, that setting is shown disabled even
			// though the rider's own value is true.
			app.Server.Store.Seed.NotificationSettings["NoShowPush"] = null;
			account.NotificationSettings = (System.Text.Json.Nodes.JsonObject)app.Server.Store.Seed.NotificationSettings.DeepClone();
			// The rider's copy starts from the company's settings, then turns one off and one on.
			account.NotificationSettings["DriverAssignedPush"] = false;
			account.NotificationSettings["NoShowPush"] = true;
			app.SignIn();

			app.OpenFromMenu(MenuItemType.Notifications);
			var page = app.WaitFor<NotificationSettingsView>();
			var notifications = app.ViewModel<NotificationSettingsViewModel>();
			Assert.True(app.RunUntil(() => notifications.NotificationSettings.Count > 0));
			NotificationSetting Row(string name) => notifications.NotificationSettings.Single(n => n.Name == name);
			// Each row takes IsEnabled from the company's settings and Value from the rider's.
			Assert.Equal((true, false), (Row("DriverAssignedPush").IsEnabled, Row("DriverAssignedPush").Value));
			Assert.Equal((true, true), (Row("ReceiptEmail").IsEnabled, Row("ReceiptEmail").Value));
			Assert.False(Row("NoShowPush").IsEnabled);
			Assert.True(notifications.Enabled);

			var list = AppDriver.Within<ListView>(page).Single();
			var receipt = (ViewCell)list.TemplatedItems.Single(c => c.BindingContext == Row("ReceiptEmail"));
			// Toggling the switch saves at once, with no Save step; the other rider setting stays
			// as it was.
			AppDriver.Within<Switch>(receipt.View).Single().IsToggled = false;
			Assert.True(app.RunUntil(() => account.NotificationSettings.Bool("ReceiptEmail") == false));
			Assert.False(account.NotificationSettings.Bool("DriverAssignedPush"));
		}

		[Fact]
		public void AboutUsShowsTheCompanysPageAndOpensThePrivacyPolicyInTheBrowser()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			app.SignIn();

			app.OpenFromMenu(MenuItemType.AboutUs);
			var page = app.WaitFor<PrivacyPolicyView>();
			var webView = AppDriver.Within<WebView>(page).Single();
			// The web view loads the about-us address from the server settings.
			Assert.True(app.RunUntil(() => (webView.Source as UrlWebViewSource)?.Url == app.Server.Store.ServerSettings["AboutUsUrl"]));

			AppDriver.Within<Button>(page).Single(b => b.Text == "Privacy Policy").SendClicked();
			// Opening the browser shows up as a "[browser] " line printed by the app, followed by
			// the seed's privacy policy address.
			Assert.True(app.RunUntil(() => app.Printed($"[browser] {app.Server.Store.Seed.PrivacyPolicy.Str("Url")}")));
		}

		[Fact]
		public void HelpAndTheComingSoonPageSayWhatIsComingAndOpenTheMenu()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			app.SignIn();
			var navigation = AppContainer.Resolve<INavigationService>();

			foreach (var page in new[] { typeof(HelpViewModel), typeof(ComingSoonViewModel) })
			{
				// NavigateToAsync isn't awaited; RunUntil waits until the current page's binding
				// context is of the requested view-model type.
				navigation.NavigateToAsync(page);
				Assert.True(app.RunUntil(() => app.Page?.BindingContext?.GetType() == page));
				Assert.Contains(AppDriver.Within<Label>(app.Page), l => l.Text == "Coming soon!");
			}
			navigation.NavigateToAsync<HelpViewModel>();
			app.WaitFor<HelpView>();
			app.ViewModel<HelpViewModel>().OpenMenuCommand.Execute(null);
			// OpenMenuCommand opens the shell's flyout, seen as IsPresented.
			Assert.True(app.RunUntil(() => app.Shell.IsPresented));
		}

		[Fact]
		public void AnAppOlderThanTheServersMinimumAsksForTheUpdateAndQuitClosesIt()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			// A minimum version above the app's own, set before sign-in, makes home show the
			// update prompt.
			app.Server.Store.Seed.AppInfo["MinimumRequiredAppVersion"] = "99.0";
			var home = app.SignIn();

			var prompt = AppDriver.Within<MinimumVersionEnforcementControl>(app.Page).Single();
			Assert.True(app.RunUntil(() => prompt.IsVisible));
			AppDriver.Within<Button>(prompt).Single(b => b.Text == "Update").SendClicked();
			// "Update" opens the store link from the server settings in the browser.
			Assert.True(app.RunUntil(() => app.Printed($"[browser] {app.Server.Store.ServerSettings["Store.PlayLink"]}")));

			AppDriver.Within<Button>(prompt).Single(b => b.Text == "Quit").SendClicked();
			Assert.False(prompt.IsVisible);
			// "Quit" hides the prompt and the app prints that it closed.
			Assert.True(app.Printed("[app] closed"));
			// The head's main loop has ended: it returns at once instead of running on.
			var watch = System.Diagnostics.Stopwatch.StartNew();
			Assert.False(app.RunUntil(() => false));
			// Under a second shows RunUntil gave up at once instead of waiting out its time.
			Assert.True(watch.Elapsed < TimeSpan.FromSeconds(1));
		}

		[Fact]
		public void NoInternetPageCoversTheAppWhileOfflineAndGoesWhenTheConnectionReturns()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			app.SignIn();
			var noInternet = ((NoInternetPageService)DependencyService.Get<INoInternetPageService>()).Overlay;
			Assert.False(noInternet.IsShown);
			try
			{
				// With network access set to none, the no-internet overlay covers the app.
				Xamarin.Essentials.Connectivity.SetNetworkAccess(Xamarin.Essentials.NetworkAccess.None);
				Assert.True(app.RunUntil(() => noInternet.IsShown));
				Assert.IsType<NoInternetView>(noInternet.Page);
			}
			finally
			{
				// Restored in finally, so a failed check doesn't leave the static connectivity
				// state offline for later tests.
				Xamarin.Essentials.Connectivity.SetNetworkAccess(Xamarin.Essentials.NetworkAccess.Internet);
			}
			Assert.True(app.RunUntil(() => !noInternet.IsShown));
			// Once the connection is back, the overlay goes and home is current again.
			app.WaitFor<HomeView>();
		}

		[Fact]
		public void TheMapsTutorialShowsUntilDismissedAndThenOnlyFromTheMenu()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			app.SignIn();
			var tutorial = ((TutorialPageService)DependencyService.Get<ITutorialPageService>()).Overlay;
			// After the first sign-in the tutorial overlay shows on its own.
			Assert.True(app.RunUntil(() => tutorial.IsShown));

			var mainMap = tutorial.Page.FindByName<AbsoluteLayout>("MainMap");
			Assert.True(mainMap.IsVisible);
			((TapGestureRecognizer)mainMap.GestureRecognizers.Single()).SendTapped(mainMap);
			Assert.False(tutorial.IsShown);

			app.OpenFromMenu(MenuItemType.History);
			app.WaitFor<HistoryView>();
			app.OpenFromMenu(MenuItemType.Ride);
			app.WaitFor<HomeView>();
			app.Idle();
			// Coming back to home doesn't bring the tutorial back.
			Assert.False(tutorial.IsShown);

			app.OpenFromMenu(MenuItemType.Tutorial);
			// The menu entry shows it again straight away.
			Assert.True(tutorial.IsShown);
		}
	}
}
