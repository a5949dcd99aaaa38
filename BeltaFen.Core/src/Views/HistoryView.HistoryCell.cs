/*
 * Builds the cell template for the history list in code. CreateHistoryCell assembles a two-row
 * grid: a date line with a round marker, then a detail grid of caption/value pairs and two action
 * buttons. Each value label binds to the order that the cell shows, while the buttons borrow the
 * list's context to reach its commands. Styles, converters, colours and fonts are looked up by key
 * through FindResource, and PlatformValue picks per-platform sizes and margins.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using BeltaFen.Core.Converters;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BeltaFen.Core;
using BeltaFen.Core.ViewModels;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryView : ContentPage
    {
        protected override bool OnBackButtonPressed()
        {
			// Returning true swallows the hardware back button, so this page is left only through
			// the menu.
			return true;
        }

        /// <summary>
        /// Each call returns a fresh cell with its own controls, so one instance is never shared
        /// between rows.
        /// </summary>
        ViewCell CreateHistoryCell()
        {
            var cell = new ViewCell();

            var row = new Grid
            {
                Margin = new Thickness(32, 0, 0, 0),
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            // The outer grid has two auto-height rows, the date above and the details below. The
            // 32-unit column holds the marker next to the date.
            row.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            row.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(32) });
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var pickupDate = new Label
            {
                BackgroundColor = Color.White,
                TextColor = Color.Navy,
                FormattedText = ""
            };
            Grid.SetRow(pickupDate, 0);
            Grid.SetColumn(pickupDate, 1);
            pickupDate.Style = (Style)FindResource("HistoryListLine1");
            // The date is formatted with the full month name, a two-digit day and a four-digit
            // year.
            pickupDate.SetBinding(Label.TextProperty, new Binding("PickupDate", stringFormat: "{0:MMMM dd, yyyy}"));
            row.Children.Add(pickupDate);

            var item = new Grid
            {
                StyleId = "Item",
                Margin = new Thickness(16, 4, 16, 16)
            };
            // The detail grid starts in row 1 and spans both outer columns, so it runs under the
            // marker column as well as the date column.
            Grid.SetRow(item, 1);
            Grid.SetColumn(item, 0);
            Grid.SetColumnSpan(item, 2);
            // Rows 0 to 6 hold one caption/value pair each.
            for (int i = 0; i < 7; i++)
            {
                item.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            // Two equal star columns give captions the left half and values the right half; the
            // two buttons use the same split.
            item.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            item.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            AddCaption(item, 0, "Pick up Address");

            var pickupAddress = new Label();
            Grid.SetRow(pickupAddress, 0);
            Grid.SetColumn(pickupAddress, 1);
            Grid.SetColumnSpan(pickupAddress, 1);
            pickupAddress.Style = (Style)FindResource("HistoryListLine2");
            // The binding path reaches through the order's pickup address to its display text, so
            // the label stays empty while PickupAddress is null.
            pickupAddress.SetBinding(Label.TextProperty, new Binding("PickupAddress.DisplayAddress"));
            pickupAddress.TextColor = Color.Black;
            pickupAddress.LineBreakMode = LineBreakMode.NoWrap;
            item.Children.Add(pickupAddress);

            AddCaption(item, 1, "Drop Off Address");

            var dropOffAddress = AddValue(item, 1, new Binding("DropOffAddress.DisplayAddress"));
            dropOffAddress.LineBreakMode = LineBreakMode.NoWrap;

            AddCaption(item, 2, "Order Id");
            AddValue(item, 2, new Binding("DisplayOrderId"));

            AddCaption(item, 3, "Payment type");
            // The converter turns the stored charge type id into readable text. Payment type,
            // vehicle type and status all follow this pattern.
            AddValue(item, 3, new Binding("Settings.ChargeTypeId", converter: (IValueConverter)FindResource("ChargeTypeIdToTextConverter")));

            AddCaption(item, 4, "Vehicle type");
            AddValue(item, 4, new Binding("Settings.VehicleTypeId", converter: (IValueConverter)FindResource("VehicleTypeIdToTextConverter")));

            AddCaption(item, 5, "Order Status");
            var orderStatus = AddValue(item, 5, new Binding("Status", converter: (IValueConverter)FindResource("OrderStatusToTextConverter")));
            orderStatus.StyleId = "orderStatus";

            AddCaption(item, 6, "Fare Amount");
            // The "." path hands the whole order to the converter, so the total fare can be worked
            // out from several of its fields.
            var fareAmount = AddValue(item, 6, new Binding(".", converter: (IValueConverter)FindResource("OrderToTotalFareConverter")));
            fareAmount.StyleId = "fareAmount";

            // Both buttons go in row 7, below the seven detail rows: Delete on the left and Rebook
            // on the right.
            var deleteButton = CreateActionButton(item, "CancelButton", "DeleteCommand", "Delete");
            Grid.SetRow(deleteButton, 7);
            Grid.SetColumn(deleteButton, 0);
            item.Children.Add(deleteButton);

            var rebookButton = CreateActionButton(item, "OKButton", "RebookCommand", "Rebook trip");
            Grid.SetRow(rebookButton, 7);
            Grid.SetColumn(rebookButton, 1);
            item.Children.Add(rebookButton);

            row.Children.Add(item);

            // Row and column are left unset, so the marker falls in row 0, column 0, the narrow
            // column beside the date.
            var marker = new Label
            {
                Margin = PlatformValue(new Thickness(-5, 5, 0, 0), new Thickness(0, 5, 0, 0)),
                HeightRequest = 12,
                FontAttributes = FontAttributes.Bold,
                FontFamily = (string)FindResource("FontAwesomeSolid"),
                FontSize = 12,
                Text = "\uF111",
                TextColor = Color.Navy,
                HorizontalOptions = LayoutOptions.Start
            };
            row.Children.Add(marker);

            cell.View = row;
            return cell;
        }

        /// <summary>
        /// The caption goes in column 0 of the given row, with the same style as the values.
        /// </summary>
        void AddCaption(Grid grid, int row, string text)
        {
            var label = new Label();
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 0);
            label.Style = (Style)FindResource("HistoryListLine2");
            label.Text = text;
            label.TextColor = Color.Black;
            grid.Children.Add(label);
        }

        /// <summary>
        /// The label is returned so that callers can adjust it further, for example wrapping or
        /// StyleId.
        /// </summary>
        Label AddValue(Grid grid, int row, BindingBase binding)
        {
            var label = new Label();
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 1);
            label.Style = (Style)FindResource("HistoryListLine2");
            label.SetBinding(Label.TextProperty, binding);
            label.TextColor = Color.Black;
            grid.Children.Add(label);
            return label;
        }

        /// <summary>
        /// The colour key sets both the border and background colours.
        /// </summary>
        Button CreateActionButton(Grid item, string colorKey, string commandPath, string text)
        {
            var button = new Button
            {
                WidthRequest = 80,
                HeightRequest = 40
            };
            // The button takes the list's BindingContext, not the order, so that the command path
            // below resolves against the list's context.
            button.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: HistoryList));
            button.BorderColor = (Color)FindResource(colorKey);
            button.BackgroundColor = (Color)FindResource(colorKey);
            button.SetBinding(Button.CommandProperty, new Binding(commandPath));
            // The parameter is bound to the detail grid's context, which is the order in this
            // cell, so the command knows which order to act on.
            button.SetBinding(Button.CommandParameterProperty, new Binding("BindingContext", source: item));
            button.Style = (Style)FindResource("BorderButton");
            button.FontFamily = (string)FindResource("BoldFont");
            button.Text = text;
            button.TextColor = Color.White;
            // The platform-specific width replaces the 80 set in the initializer.
            button.WidthRequest = PlatformValue(170d, 150d);
            button.FontSize = PlatformValue(16d, 12d);
            return button;
        }

        /// <summary>
        /// Resources of the page itself are checked first, so a page-level key overrides an
        /// application-wide one with the same name.
        /// </summary>
        object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            // The ResourceDictionary indexer throws KeyNotFoundException if the key is missing
            // here too.
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Values are given only for iOS and Android.
        /// </summary>
        static T PlatformValue<T>(T iOS, T android)
        {
            var value = new OnPlatform<T>();
            value.Platforms.Add(new On { Platform = new List<string> { Device.iOS }, Value = iOS });
            value.Platforms.Add(new On { Platform = new List<string> { Device.Android }, Value = android });
            // The OnPlatform<T> is turned into T by its implicit conversion, which picks the entry
            // that matches the running platform.
            return value;
        }
    }
}
