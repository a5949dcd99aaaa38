/*
 * Builds the trip history page in code: a header with a menu button, then a message label, a busy
 * indicator and a load-more list, each bound to the auto-wired view model.
 */
using System;
using Xamarin.Forms;
using BeltaFen.Core.Controls;
using BeltaFen.Core.Converters;
using BeltaFen.Core.Utility;
using iOSSpecific = Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace BeltaFen.Core.Views
{
	public partial class HistoryView : ContentPage
	{
		public HistoryView()
		{
			InitializeComponent();
		}

		private ContentPage HistoryViewPage;
		/// <summary>
		/// CreateActionButton binds each button's context to this list, so it must be assigned
		/// before any history cell is built.
		/// </summary>
		private ListView HistoryList;

		/// <summary>
		/// Builds the page in code; the HistoryList style rules read "NormalFont" at build time, so
		/// later resource changes don't reach them.
		/// </summary>
		private void InitializeComponent()
		{
			HistoryViewPage = this;
			if (StyleId == null)
				StyleId = "HistoryViewPage";

			var resources = new ResourceDictionary();
			Resources = resources;

			var line1 = new Style(typeof(Label));
			line1.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FindResource("NormalFont") });
			line1.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 20d });
			resources.Add("HistoryListLine1", line1);

			var line2 = new Style(typeof(Label));
			line2.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FindResource("NormalFont") });
			line2.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14d });
			resources.Add("HistoryListLine2", line2);

			resources.Add("ChargeTypeIdToTextConverter", new ChargeTypeIdToTextConverter());
			resources.Add("OrderToTotalFareConverter", new OrderToTotalFareConverter());
			resources.Add("VehicleTypeIdToTextConverter", new VehicleTypeIdToTextConverter());

			SetValue(iOSSpecific.NavigationPage.IsNavigationBarTranslucentProperty, true);
			SetValue(iOSSpecific.Page.UseSafeAreaProperty, false);
			Title = "History";
			SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
			BackgroundColor = (Color)FindResource("CompanyColour");

			var header = new StackLayout
			{
				Margin = new Thickness(0, 0),
				Padding = new Thickness(10),
				BackgroundColor = (Color)FindResource("CompanyColour"),
				Orientation = StackOrientation.Horizontal
			};

			var menuButton = new Button
			{
				FontAttributes = FontAttributes.Bold,
				FontFamily = (string)FindResource("FontAwesomeSolid"),
				Style = (Style)FindResource("MenuButtonOther")
			};
			menuButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.OpenMenuCommand", source: HistoryViewPage));
			menuButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowMenuIcon"));
			header.Children.Add(menuButton);

			var titleLabel = new Label
			{
				Style = (Style)FindResource("PageTitleLabel"),
				Text = "History"
			};
			header.Children.Add(titleLabel);

			var body = new StackLayout
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				BackgroundColor = Color.White
			};

			var messageLabel = new Label
			{
				FontFamily = (string)FindResource("NormalFont"),
				TextColor = (Color)FindResource("BeltaFenDarkFontColour"),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			messageLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowMessage"));
			messageLabel.SetBinding(Label.TextProperty, new Binding("SearchLabel"));
			body.Children.Add(messageLabel);

			var busyIndicator = new ActivityIndicator
			{
				IsEnabled = true,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
			busyIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
			body.Children.Add(busyIndicator);

			HistoryList = new ExtendedListView
			{
				StyleId = "HistoryList",
				RowHeight = 275,
				SelectionMode = ListViewSelectionMode.Single,
				SeparatorVisibility = SeparatorVisibility.None,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.White,
				HasUnevenRows = false
			};
			HistoryList.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowList"));
			HistoryList.SetBinding(ListView.ItemsSourceProperty, new Binding("Data"));
			HistoryList.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedHistory"));
			HistoryList.SetBinding(ExtendedListView.LoadMoreCommandProperty, new Binding("LoadMoreCommand"));
			HistoryList.ItemTemplate = new DataTemplate(CreateHistoryCell);
			body.Children.Add(HistoryList);

			var outer = new StackLayout
			{
				Padding = new Thickness(0, 40, 0, 0),
				Margin = new Thickness(0),
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			outer.Children.Add(header);
			outer.Children.Add(body);

			var root = new Grid();
			root.Children.Add(outer);

			Content = root;
		}
	}
}
