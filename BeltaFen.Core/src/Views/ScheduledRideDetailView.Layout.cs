/*
 * Builds the ride-details page in code. The page has a title bar above a white panel with four
 * blocks (pickup time, pickup address, destination and payment) and a cancel button, all bound to
 * the view model that AutoWireViewModel attaches. Each block is created by CreateDetailGrid and
 * filled through CreateDetailLine and CreateDetailIcon, whose row and column settings place the
 * text to the right of a large icon. Every style, font and converter is read from application
 * resources while the page is being built.
 */
using System.Collections.Generic;
using BeltaFen.Core.Utility;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BeltaFen.Core.Views {
	public partial class ScheduledRideDetailView : ContentPage {
		private ContentPage ScheduledRideDetailViewPage;
		private Button Delete;

		private void InitializeComponent() {
			var rootGrid = new Grid();
			var outerStack = new StackLayout();
			var headerStack = new StackLayout();
			var titleLabel = new Label();
			var contentStack = new StackLayout();
			var deleteButton = new Button();

			var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
			NameScope.SetNameScope(this, nameScope);
			nameScope.RegisterName("ScheduledRideDetailViewPage", this);
			if (StyleId == null)
				StyleId = "ScheduledRideDetailViewPage";
			nameScope.RegisterName("Delete", deleteButton);
			if (deleteButton.StyleId == null)
				deleteButton.StyleId = "Delete";
			ScheduledRideDetailViewPage = this;
			Delete = deleteButton;

			SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.NavigationPage.IsNavigationBarTranslucentProperty, true);
			SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
			SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
			BackgroundColor = FindStaticResource<Color>("CompanyColour");

			outerStack.Padding = new Thickness(0, 20, 0, 0);
			outerStack.Spacing = 15;
			outerStack.VerticalOptions = LayoutOptions.FillAndExpand;

			headerStack.Margin = new Thickness(10, 0);
			headerStack.BackgroundColor = FindStaticResource<Color>("CompanyColour");
			headerStack.Orientation = StackOrientation.Horizontal;
			titleLabel.Style = FindStaticResource<Style>("PageTitleLabel");
			titleLabel.Text = "Ride Details";
			headerStack.Children.Add(titleLabel);
			outerStack.Children.Add(headerStack);

			contentStack.Margin = new Thickness(0);
			contentStack.Padding = new Thickness(0);
			contentStack.BackgroundColor = Color.White;
			contentStack.VerticalOptions = LayoutOptions.FillAndExpand;

			var pickupTimeGrid = CreateDetailGrid("Pickup Time");
			var pickupDateLabel = CreateDetailLine(1);
			pickupDateLabel.SetBinding(Label.TextProperty, new Binding("Order.PickupDate", stringFormat: "{0:MMMM d}"));
			pickupTimeGrid.Children.Add(pickupDateLabel);
			var pickupHourLabel = CreateDetailLine(2);
			pickupHourLabel.SetBinding(Label.TextProperty, new Binding("Order.PickupDate", stringFormat: "{0:h:mm tt}"));
			pickupTimeGrid.Children.Add(pickupHourLabel);
			var pickupTimeIcon = CreateDetailIcon();
			pickupTimeIcon.Text = "calendar-alt";
			pickupTimeGrid.Children.Add(pickupTimeIcon);
			contentStack.Children.Add(pickupTimeGrid);

			var pickupAddressGrid = CreateDetailGrid("Pickup Address");
			var pickupStreetLabel = CreateDetailLine(1);
			pickupStreetLabel.SetBinding(Label.TextProperty, "Order.PickupAddress.StreetLine");
			pickupAddressGrid.Children.Add(pickupStreetLabel);
			var pickupCityLabel = CreateDetailLine(2);
			pickupCityLabel.SetBinding(Label.TextProperty, "Order.PickupAddress.CityState");
			pickupAddressGrid.Children.Add(pickupCityLabel);
			var pickupZipLabel = CreateDetailLine(3);
			pickupZipLabel.SetBinding(Label.TextProperty, "Order.PickupAddress.ZipCode");
			pickupAddressGrid.Children.Add(pickupZipLabel);
			var pickupAddressIcon = CreateDetailIcon();
			pickupAddressIcon.Text = "street-view";
			pickupAddressGrid.Children.Add(pickupAddressIcon);
			contentStack.Children.Add(pickupAddressGrid);

			var destinationGrid = CreateDetailGrid("Destination Address");
			var destinationStreetLabel = CreateDetailLine(1);
			destinationStreetLabel.SetBinding(Label.TextProperty, "Order.DropOffAddress.StreetLine");
			destinationGrid.Children.Add(destinationStreetLabel);
			var destinationCityLabel = CreateDetailLine(2);
			destinationCityLabel.SetBinding(Label.TextProperty, "Order.DropOffAddress.CityState");
			destinationGrid.Children.Add(destinationCityLabel);
			var destinationZipLabel = CreateDetailLine(3);
			destinationZipLabel.SetBinding(Label.TextProperty, "Order.DropOffAddress.ZipCode");
			destinationGrid.Children.Add(destinationZipLabel);
			var destinationIcon = CreateDetailIcon();
			destinationIcon.Text = "map-marked-alt";
			destinationGrid.Children.Add(destinationIcon);
			contentStack.Children.Add(destinationGrid);

			var paymentGrid = CreateDetailGrid("Payment Details");
			var chargeTypeLabel = CreateDetailLine(1);
			chargeTypeLabel.SetBinding(Label.TextProperty, new Binding("Order.Settings.ChargeTypeId", converter: FindStaticResource<IValueConverter>("LocalChargeTypeToTextConverter")));
			paymentGrid.Children.Add(chargeTypeLabel);
			var paymentSecondLabel = CreateDetailLine(2);
			paymentSecondLabel.Text = "";
			paymentGrid.Children.Add(paymentSecondLabel);
			var paymentThirdLabel = CreateDetailLine(3);
			paymentThirdLabel.Text = "";
			paymentGrid.Children.Add(paymentThirdLabel);
			var paymentIcon = CreateDetailIcon();
			paymentIcon.SetBinding(Label.TextProperty, new Binding("Order.Settings.ChargeTypeId", converter: FindStaticResource<IValueConverter>("ChargeTypeToIconConverter")));
			paymentGrid.Children.Add(paymentIcon);
			contentStack.Children.Add(paymentGrid);

			deleteButton.Margin = new Thickness(10);
			deleteButton.WidthRequest = 350;
			deleteButton.SetBinding(Button.CommandProperty, "CancelCommand");
			deleteButton.Style = FindStaticResource<Style>("BorderDeleteButton");
			deleteButton.Text = "Cancel Ride";
			deleteButton.HorizontalOptions = LayoutOptions.CenterAndExpand;
			deleteButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("Order", converter: FindStaticResource<IValueConverter>("NullToBoolConverter")));
			var buttonFontSize = new OnPlatform<double>();
			buttonFontSize.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = 16d });
			buttonFontSize.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = 12d });
			deleteButton.FontSize = (double)buttonFontSize;
			contentStack.Children.Add(deleteButton);

			outerStack.Children.Add(contentStack);
			rootGrid.Children.Add(outerStack);
			Content = rootGrid;
		}

		/// <summary>
		/// Throws KeyNotFoundException if the key is missing from application resources, and
		/// InvalidCastException if the stored value is not a T, so every key used here must exist
		/// at startup.
		/// </summary>
		private static T FindStaticResource<T>(string key) {
			return (T)Application.Current.Resources[key];
		}

		/// <summary>
		/// Builds a 3-column, 4-row block: title in row 0 spanning columns 0-1, detail lines in
		/// rows 1-3 of columns 1-2, icon in column 0.
		/// </summary>
		private static Grid CreateDetailGrid(string title) {
			var grid = new Grid { Margin = new Thickness(10) };
			// There are three equal star columns: the icon takes column 0 and the details span
			// columns 1-2, so the text gets two thirds of the width.
			for (var i = 0; i < 3; i++)
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			for (var i = 0; i < 4; i++)
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			var titleLabel = new Label {
				FontFamily = FindStaticResource<string>("BoldFont"),
				Text = title
			};
			Grid.SetRow(titleLabel, 0);
			Grid.SetColumn(titleLabel, 0);
			Grid.SetColumnSpan(titleLabel, 2);
			grid.Children.Add(titleLabel);
			return grid;
		}

		private static Label CreateDetailLine(int row) {
			var label = new Label { FontFamily = FindStaticResource<string>("NormalFont") };
			// row should be 1, 2 or 3, because row 0 holds the block title and a detail line there
			// would overlap it.
			Grid.SetRow(label, row);
			Grid.SetColumn(label, 1);
			Grid.SetColumnSpan(label, 2);
			return label;
		}

		private static Label CreateDetailIcon() {
			var label = new Label {
				Margin = new Thickness(0, 10),
				FontAttributes = FontAttributes.Bold,
				FontFamily = FindStaticResource<string>("FontAwesomeSolid"),
				FontSize = 36,
				HorizontalOptions = LayoutOptions.Center
			};
			// Spans rows 1-3 so the icon sits beside all three detail lines.
			Grid.SetRow(label, 1);
			Grid.SetRowSpan(label, 3);
			Grid.SetColumn(label, 0);
			return label;
		}
	}
}
