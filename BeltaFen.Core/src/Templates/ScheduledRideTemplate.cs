/*
 * Builds a list row in code that reads PickupDate, DisplayOrderId and IBSStatusDescription from
 * the binding context it inherits from the list. The three bound labels are stacked beside a large
 * icon label. Fonts are looked up by resource key, so the app's resources must define
 * FontAwesomeSolid and NormalFont.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Templates
{
    /// <summary>
    /// A scheduled ride (OrderStatusDetail) in the scheduled rides list: calendar glyph, pickup
    /// date and time, order number and status.
    /// </summary>
    public class ScheduledRideTemplate : ContentView
    {
        public ScheduledRideTemplate()
        {
            var icon = new Label
            {
                Text = "calendar-alt",
                FontSize = 24,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center
            };
            // The label's text is the icon name, drawn with the font under the FontAwesomeSolid
            // key. The font is resolved as a dynamic resource, so the label follows any later
            // change to that resource.
            icon.SetDynamicResource(Label.FontFamilyProperty, "FontAwesomeSolid");

            var pickupDate = new Label { FontSize = 18, TextColor = Color.Black };
            pickupDate.SetDynamicResource(Label.FontFamilyProperty, "NormalFont");
            // In an English culture, a pickup at 14:05 shows as "Mar 7, 2:05 PM" when it falls on
            // the seventh of March: short month, day, then 12-hour time.
            pickupDate.SetBinding(Label.TextProperty, new Binding("PickupDate", stringFormat: "{0:MMM d, h:mm tt}"));

            var orderNumber = new Label { FontSize = 14, TextColor = Color.Gray };
            orderNumber.SetDynamicResource(Label.FontFamilyProperty, "NormalFont");
            // A DisplayOrderId of 1234 shows as "Order #1234".
            orderNumber.SetBinding(Label.TextProperty, new Binding("DisplayOrderId", stringFormat: "Order #{0}"));

            var status = new Label { FontSize = 14, TextColor = Color.Gray };
            status.SetDynamicResource(Label.FontFamilyProperty, "NormalFont");
            status.SetBinding(Label.TextProperty, new Binding("IBSStatusDescription"));

            var details = new StackLayout
            {
                Spacing = 2,
                VerticalOptions = LayoutOptions.Center,
                Children = { pickupDate, orderNumber, status }
            };

            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(20, 10),
                Spacing = 15,
                Children = { icon, details }
            };
        }
    }
}
