using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels;
using BeltaFen.Core.Views;
using BeltaFen.Start.Platform;
using Xamarin.Forms;
using Xunit;
using Address = BeltaFen.Core.Models.Address;
using Place = BeltaFen.Server.Place;
using Store = BeltaFen.Server.Store;

namespace BeltaFen.Tests
{
	// The account and information jobs (J21 to J31), each driven as a user would, from the
	// program's own start against the Server stand-in.
	public class AccountJobTests
	{
		static IOrderService Orders => AppContainer.Resolve<IOrderService>();

		/// <summary>Books a ride through the app's own order service, as the booking path sends it.</summary>
		static Guid Book(AppDriver app, Place from, Place to, DateTime? pickupDate = null)
		{
			Address address(Place p) => new Address { FriendlyName = p.Name, FullAddress = p.FullAddress, Latitude = p.Latitude, Longitude = p.Longitude };
			var request = new CreateOrderRequest
			{
				Id = Guid.NewGuid(), PickupAddress = address(from), DropOffAddress = address(to), PickupDate = pickupDate,
				Settings = new BookingSettings { Name = "Ada Rider", Phone = "5145550100", Passengers = 1, ChargeTypeId = 1, VehicleTypeId = 1 },
			};
			return Task.Run(() => Orders.CreateOrder(request)).GetAwaiter().GetResult().OrderId;
		}

		/// <summary>Follows the ride's status, as the app polls it, until the ride is done.</summary>
		static void Ride(AppDriver app, Guid orderId)
		{
			while (Task.Run(() => Orders.GetOrderStatus(orderId)).GetAwaiter().GetResult().IBSStatusId != Store.Done)
			{
			}
		}

		static void OpenFromMenu(AppDriver app, MenuItemType type)
		{
			var menu = (MenuViewModel)app.Shell.Master.BindingContext;
			menu.MenuItemTappedCommand.Execute(new ItemTappedEventArgs(null, menu.MenuItems.Single(m => m.MenuItemType == type)));
		}

		/// <summary>The elements of a page or cell, as the user sees them.</summary>
		static IEnumerable<T> Find<T>(Element root) where T : Element
		{
			foreach (var child in ((IElementController)root).LogicalChildren)
			{
				if (child is T found)
					yield return found;
				foreach (var inner in Find<T>(child))
					yield return inner;
			}
		}

		static string Text(Cell cell, string styleId) => Find<Label>(((ViewCell)cell).View).Single(l => l.StyleId == styleId).Text;

		static Button ButtonIn(Cell cell, string text) => Find<Button>(((ViewCell)cell).View).Single(b => b.Text == text);

		/// <summary>Opens the editor of a settings row, as a tap on the row does.</summary>
		static EditSettingViewModel EditSetting(AppDriver app, string name)
		{
			var settings = app.WaitFor<SettingsView>().BindingContext as SettingsViewModel;
			Assert.True(app.RunUntil(() => settings.Settings != null));
			var item = settings.Settings.SelectMany(g => g).Single(i => i.SettingName == name);
			settings.SettingItemTappedCommand.Execute(new ItemTappedEventArgs(null, item));
			app.WaitFor<EditSettingView>();
			return app.ViewModel<EditSettingViewModel>();
		}

		static SettingsItem Row(AppDriver app, string name) =>
			app.ViewModel<SettingsViewModel>()?.Settings?.SelectMany(g => g).SingleOrDefault(i => i.SettingName == name);

		[Fact]
		public void HistoryListsRidesNewestFirstPagesOnScrollShowsFareAndNoShowDeletesAndRebooks()
		{
			using var app = new AppDriver().Start();
			app.CreateAccount();
			app.SignIn();
			var places = app.Server.Store.Seed.Places;
			var noShowId = Book(app, places[0], places[1]);
			var noShow = app.Server.Store.Orders.Single(o => o.Id == noShowId);
			noShow.IBSStatusId = Store.NoShow;
			noShow.Status = Store.StatusCanceled;
			var rides = Enumerable.Range(0, 11).Select(i => Book(app, places[i], places[i + 1])).ToList();
			rides.ForEach(id => Ride(app, id));

			OpenFromMenu(app, MenuItemType.History);
			app.WaitFor<HistoryView>();
			var history = app.ViewModel<HistoryViewModel>();
			Assert.True(app.RunUntil(() => history.Data.Count == 10));
			Assert.Equal(rides.AsEnumerable().Reverse().Take(10), history.Data.Select(o => o.Id));

			// Scrolling to the end of the list loads the next page.
			var list = Find<ListView>(app.Page).Single();
			foreach (var cell in list.TemplatedItems.ToList())
				list.SendCellAppearing(cell);
			Assert.True(app.RunUntil(() => history.Data.Count == 12));
			var cells = list.TemplatedItems.ToList();
			var fare = app.Server.Store.Orders.Single(o => o.Id == rides[0]).Fare;
			Assert.Equal("Completed", Text(cells[0], "orderStatus"));
			Assert.Equal($"{fare:C}", Text(cells[10], "fareAmount"));
			Assert.Equal("No show", Text(cells[11], "orderStatus"));
			Assert.Equal("N/A", Text(cells[11], "fareAmount"));

			ButtonIn(cells[0], "Delete").SendClicked();
			Assert.True(app.RunUntil(() => app.Server.Store.Orders.All(o => o.Id != rides[10])));
			Assert.True(app.RunUntil(() => history.Data.Count == 10 && history.Data.All(o => o.Id != rides[10])));

			var rebooked = history.Data.First();
			ButtonIn(list.TemplatedItems.First(), "Rebook trip").SendClicked();
			var home = app.WaitFor<HomeView>().ViewModel;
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
			var rides = new[] { Book(app, places[0], places[1], DateTime.Now.AddDays(1)), Book(app, places[2], places[3], DateTime.Now.AddDays(2)) };
			Book(app, places[4], places[5]);

			OpenFromMenu(app, MenuItemType.ScheduledRides);
			app.WaitFor<ScheduledRidesView>();
			var scheduled = app.ViewModel<ScheduledRidesViewModel>();
			Assert.True(app.RunUntil(() => scheduled.ScheduledOrders.Count == 2));
			var list = Find<ListView>(app.Page).Single();

			var cancel = list.TemplatedItems.First(c => ((OrderStatusDetail)c.BindingContext).OrderId == rides[0]).ContextActions.Single(m => m.Text == "Cancel");
			((IMenuItemController)cancel).Activate();
			Assert.True(app.RunUntil(() => scheduled.ScheduledOrders.Count == 1));
			Assert.Contains(app.Dialogs, d => d.Kind == Acr.UserDialogs.DialogKind.Confirm && d.Message.StartsWith("Are you sure you want to cancel your ride"));
			Assert.Equal(Store.Cancelled, app.Server.Store.Orders.Single(o => o.Id == rides[0]).IBSStatusId);

			list.NotifyRowTapped(0, list.TemplatedItems[0]);
			app.WaitFor<ScheduledRideDetailView>();
			var detail = app.ViewModel<ScheduledRideDetailViewModel>();
			Assert.True(app.RunUntil(() => detail.Order?.Id == rides[1]));
			Assert.Equal(places[2].FullAddress, detail.Order.PickupAddress.FullAddress);
			detail.CancelCommand.Execute(null);
			app.WaitFor<ScheduledRidesView>();
			Assert.True(app.RunUntil(() => scheduled.ScheduledOrders.Count == 0));
			Assert.Equal(Store.Cancelled, app.Server.Store.Orders.Single(o => o.Id == rides[1]).IBSStatusId);
		}

		[Fact]
		public void PromotionsAreListedWithExpiryAndTheChosenCodeGoesOnTheNextBooking()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			account.CreditCards.Add(new BeltaFen.Server.CreditCard { CreditCardId = Guid.NewGuid(), Last4Digits = "4242", CreditCardCompany = "Visa", IsDefault = true });
			account.Settings.ChargeTypeId = 3;
			var home = app.SignIn();

			OpenFromMenu(app, MenuItemType.Promos);
			app.WaitFor<PromosView>();
			var list = Find<ListView>(app.Page).Single();
			Assert.True(app.RunUntil(() => list.TemplatedItems.Count == 2));
			var welcome = (ViewCell)list.TemplatedItems.Single(c => ((Promotion)c.BindingContext).Code == "WELCOME10");
			Assert.Contains(Find<Label>(welcome.View), l => l.Text == "Expires December 31, 2035");

			list.NotifyRowTapped(list.TemplatedItems.IndexOf(welcome), welcome);
			Find<Button>(welcome.View).Single(b => b.IsVisible).SendClicked();
			app.WaitFor<HomeView>();
			Assert.Contains(Find<Label>(app.Page), l => l.Text == "WELCOME10");

			home.SelectedDropoffAddressCommand.Execute(new SelectedItemChangedEventArgs(home.DropoffAddressSearchResults.First(a => a.LocationBasedBookingCode == "YUL"), 0));
			Assert.True(app.RunUntil(() => home.VehicleTypes.Any()));
			home.SelectedVehicleCommand.Execute(home.VehicleTypes.First());
			home.ConfirmOrderCommand.Execute(null);
			Assert.True(app.RunUntil(() => app.Server.Store.Orders.Any()));
			Assert.Equal("WELCOME10", app.Server.Store.Orders.Single().Request["PromoCode"].GetValue<string>());
		}

		[Fact]
		public void SettingsShowTheProfileAndSaveEachEditOnTheServer()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			app.SignIn();
			OpenFromMenu(app, MenuItemType.Settings);
			app.WaitFor<SettingsView>();
			Assert.True(app.RunUntil(() => Row(app, "Name")?.Text == "Ada Rider"));
			Assert.Equal("ada@example.com", Row(app, "Email").Text);
			Assert.Equal("(514) 555-0100", Row(app, "Phone").Text);

			var edit = EditSetting(app, "Name");
			edit.SettingValue.Value = "Ada Lovelace";
			edit.SaveCommand.Execute(null);
			Assert.True(app.RunUntil(() => Row(app, "Name")?.Text == "Ada Lovelace"));
			Assert.Equal("Ada Lovelace", account.Settings.Name);

			edit = EditSetting(app, "Email");
			edit.SettingValue.Value = "ada.lovelace@example.com";
			edit.SaveCommand.Execute(null);
			Assert.True(app.RunUntil(() => Row(app, "Email")?.Text == "ada.lovelace@example.com"));
			Assert.Equal("ada.lovelace@example.com", account.Email);

			edit = EditSetting(app, "DefaultTipPercent");
			Assert.True(app.RunUntil(() => edit.StringValues != null));
			edit.SettingValue.Value = "20%";
			edit.SaveCommand.Execute(null);
			Assert.True(app.RunUntil(() => Row(app, "DefaultTipPercent")?.Text == "Default tip amount: 20%"));
			Assert.Equal(20, account.DefaultTipPercent);

			edit = EditSetting(app, "VehicleTypeId");
			Assert.True(app.RunUntil(() => edit.StringValues?.Count > 0));
			edit.SettingValue.Value = "Minivan";
			edit.SelectedValueCommand.Execute(null);
			Assert.Equal(6, edit.MaxValue);
			edit.RangeValue = 5;
			edit.SaveCommand.Execute(null);
			Assert.True(app.RunUntil(() => Row(app, "VehicleTypeId")?.Text == "Minivan Passengers: 5"));
			Assert.Equal(2, account.Settings.VehicleTypeId);
			Assert.Equal(5, account.Settings.Passengers);

			// A new phone number has to be confirmed again, so the rider is signed out.
			edit = EditSetting(app, "Phone");
			edit.SettingValue.Value = "514 555 0199";
			edit.SaveCommand.Execute(null);
			app.WaitFor<LoginView>();
			Assert.Equal("5145550199", account.Phone);
		}

		[Fact]
		public void PasswordChangeWithTheCurrentPasswordSignsOutAndTheNewOneSignsIn()
		{
			using var app = new AppDriver().Start();
			var account = app.CreateAccount();
			app.SignIn();
			OpenFromMenu(app, MenuItemType.Settings);

			var edit = EditSetting(app, "Change Password");
			edit.OldPassword.Value = "Secret123";
			edit.Password.Value = "Better456";
			edit.ConfirmPassword.Value = "Better456";
			edit.SaveCommand.Execute(null);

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
			OpenFromMenu(app, MenuItemType.Settings);

			var edit = EditSetting(app, "Change Password");
			edit.OldPassword.Value = "Wrong123";
			edit.Password.Value = "Better456";
			edit.ConfirmPassword.Value = "Better456";
			edit.SaveCommand.Execute(null);

			Assert.True(app.RunUntil(() => app.Said("An error occured saving your setting")));
			app.WaitFor<SettingsView>();
			Assert.False(((LoadingPageService)DependencyService.Get<ILoadingPageService>()).Overlay.IsShown);
			Assert.Equal("Secret123", account.Password);
		}
	}
}
