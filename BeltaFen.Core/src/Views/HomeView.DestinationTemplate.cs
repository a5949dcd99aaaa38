/*
 * Builds the row template for a list on the home page. Each row is a white card with a round
 * coloured badge that holds an icon glyph, followed by a name line and a smaller detail line. The
 * three labels bind to Icon, FriendlyName and DisplayLine2 on the row's item, so every item placed
 * in the list must expose those properties. Fonts and the badge colour are looked up by resource
 * key through FindResource.
 */
using Xamarin.Forms;
using BeltaFen.Core.Views;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels;
using Autofac;
using Xamarin.Forms.Maps;
using Plugin.Messaging;
using Plugin.Connectivity;
using Acr.UserDialogs;
using Akavache;
using BeltaFen.Core.Utility;
using Plugin.LocalNotifications;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
	public partial class HomeView : ContentPage
	{

		DataTemplate LoadDataTemplate()
		{
			// The factory runs once for each cell the list creates, so every row gets its own
			// label and frame instances.
			return new DataTemplate(() =>
			{
				// The text is centred both ways so the glyph lands in the middle of the round
				// badge.
				var iconLabel = new Label
				{
					FontFamily = FindResource<string>("FontAwesomeSolid"),
					FontSize = 18,
					TextColor = Color.White,
					WidthRequest = 25,
					HeightRequest = 25,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center,
					FontAttributes = FontAttributes.Bold,
				};
				// A string path resolves against each cell's BindingContext, which the list sets
				// to that row's item.
				iconLabel.SetBinding(Label.TextProperty, "Icon");

				// CornerRadius 15 is half of the 30 by 30 size, which makes the badge a circle.
				var frame = new Frame
				{
					BackgroundColor = FindResource<Color>("BeltaFenColour"),
					CornerRadius = 15,
					HasShadow = false,
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					WidthRequest = 30,
					HeightRequest = 30,
					Padding = 0,

					Content = iconLabel
				};

				// NoWrap keeps each row to one line of name and one of detail, so row height stays
				// uniform.
				var nameLabel = new Label { LineBreakMode = LineBreakMode.NoWrap, TextColor = Color.Black, HorizontalOptions = LayoutOptions.StartAndExpand };
				nameLabel.SetBinding(Label.TextProperty, "FriendlyName");

				// The detail line uses the normal font at size 12, while the name keeps the
				// default font and size, so the name stands out as the heading.
				var detailLabel = new Label { FontFamily = FindResource<string>("NormalFont"), FontSize = 12, LineBreakMode = LineBreakMode.NoWrap, TextColor = Color.Black, HorizontalOptions = LayoutOptions.StartAndExpand };
				detailLabel.SetBinding(Label.TextProperty, "DisplayLine2");

				// Margin 5 leaves a gap around each white card, so the list background shows
				// between rows.
				var stackContainer = new StackLayout
				{
					Margin = 5,
					Padding = new Thickness(0, 5),

					BackgroundColor = Color.White,
					Orientation = StackOrientation.Vertical,

					Children = {
						new StackLayout {
							// This row holds the badge and the text column side by side, with 3
							// units of space between them.
							Spacing = 3,
							Orientation = StackOrientation.Horizontal,
							HorizontalOptions = LayoutOptions.Fill,
							VerticalOptions = LayoutOptions.Center,
							Children = {
								frame,

								new StackLayout { Orientation = StackOrientation.Vertical,HorizontalOptions =  LayoutOptions.FillAndExpand,
									Children = {
										new StackLayout { Orientation = StackOrientation.Horizontal,HorizontalOptions =  LayoutOptions.FillAndExpand,
											Children = {
												nameLabel
											}
										},
										detailLabel
									}
								}
							}
						}
					}

				};

				// The layout is wrapped in a ViewCell because a ListView template must produce a
				// Cell, not a bare View.
				return new ViewCell { View = stackContainer };

			});
		}
	}
}
