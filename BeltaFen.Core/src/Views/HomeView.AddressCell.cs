/*
 * Builds the home page's address row: a bold icon glyph beside a name line and a smaller grey
 * second line, all on white. The text comes from bindings to Icon, FriendlyName and DisplayLine2
 * on the cell's binding context, so the cell shows data only once a list item is assigned to it.
 * Font and colour values come from FindResource, which checks the page's resources before the
 * application's.
 */
using Plugin.Connectivity;
using BeltaFen.Core.Controls;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Utility;
using Plugin.LocalNotifications;
using Autofac;
using BeltaFen.Core.Behaviors;

using Device = Xamarin.Forms.Device;
using ContentPage = Xamarin.Forms.ContentPage;
using Grid = Xamarin.Forms.Grid;
using Label = Xamarin.Forms.Label;
using StackLayout = Xamarin.Forms.StackLayout;
using ViewCell = Xamarin.Forms.ViewCell;
using Binding = Xamarin.Forms.Binding;
using Color = Xamarin.Forms.Color;
using Thickness = Xamarin.Forms.Thickness;
using LayoutOptions = Xamarin.Forms.LayoutOptions;
using StackOrientation = Xamarin.Forms.StackOrientation;
using FontAttributes = Xamarin.Forms.FontAttributes;
using TextAlignment = Xamarin.Forms.TextAlignment;
using LineBreakMode = Xamarin.Forms.LineBreakMode;
using Application = Xamarin.Forms.Application;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
	public partial class HomeView : ContentPage
	{
		private ViewCell CreateAddressCell()
		{
			var iconLabel = new Label
			{
				Margin = new Thickness(5),
				FontAttributes = FontAttributes.Bold,
				FontFamily = FindResource<string>("FontAwesomeSolid"),
				FontSize = 16d,
				HorizontalTextAlignment = TextAlignment.Center,
				WidthRequest = 16d,
				TextColor = FindResource<Color>("EntryGrey"),
				VerticalTextAlignment = TextAlignment.Center,
				BackgroundColor = Color.White
			};
			// The binding path is resolved against the cell's BindingContext, so the bound item
			// must expose an Icon string holding the glyph to render in the icon font.
			iconLabel.SetBinding(Label.TextProperty, new Binding("Icon"));

			var nameLabel = new Label
			{
				LineBreakMode = LineBreakMode.TailTruncation,
				TextColor = Color.Black,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				BackgroundColor = Color.White
			};
			// With tail truncation, a long name ends in an ellipsis instead of wrapping, which
			// keeps every row the same height.
			nameLabel.SetBinding(Label.TextProperty, new Binding("FriendlyName"));

			var addressLabel = new Label
			{
				FontFamily = FindResource<string>("NormalFont"),
				FontSize = 12d,
				LineBreakMode = LineBreakMode.TailTruncation,
				TextColor = FindResource<Color>("EntryGrey"),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				BackgroundColor = Color.White
			};
			addressLabel.SetBinding(Label.TextProperty, new Binding("DisplayLine2"));

			var textStack = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			textStack.Children.Add(nameLabel);
			textStack.Children.Add(addressLabel);

			var rowStack = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Spacing = 5d,
				HorizontalOptions = LayoutOptions.Fill,
				BackgroundColor = Color.White
			};
			rowStack.Children.Add(iconLabel);
			// The icon is fixed at 16 units wide, so the text stack's FillAndExpand gives it all
			// remaining row width.
			rowStack.Children.Add(textStack);

			var rootStack = new StackLayout
			{
				Margin = new Thickness(0, 0),
				BackgroundColor = Color.White,
				Orientation = StackOrientation.Vertical
			};
			rootStack.Children.Add(rowStack);

			return new ViewCell { View = rootStack };
		}

		private T FindResource<T>(string key)
		{
			// TryGetValue lets a missing page key fall through without throwing; the application
			// indexer below throws if the key is absent there too, and either cast throws if the
			// stored value is not a T.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return (T)value;
			return (T)Application.Current.Resources[key];
		}
	}
}
