/*
 * Turns an OrderStatus into display text for bindings. The mapping is one-way, because ConvertBack
 * throws.
 */
using System;
using System.Globalization;
using BeltaFen.Core.Enumerations;
using Xamarin.Forms;

namespace BeltaFen.Core.Converters
{
    /// <summary>
    /// The words shown for an order's status in the ride history.
    /// </summary>
    public class OrderStatusToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A boxed OrderStatus unboxes to the nullable type, while null or any other type gives
            // null and reaches the default case.
            switch (value as OrderStatus?)
            {
                case OrderStatus.Pending:
                    return "Pending";
                case OrderStatus.Created:
                    // The text shown can differ from the enum name: Created is shown as "Booked".
                    return "Booked";
                case OrderStatus.Canceled:
                    // Canceled is spelled "Cancelled" in the displayed text.
                    return "Cancelled";
                case OrderStatus.Completed:
                    return "Completed";
                case OrderStatus.Removed:
                    return "Removed";
                case OrderStatus.TimedOut:
                    return "Timed out";
                case OrderStatus.WaitingForPayment:
                    return "Waiting for payment";
                case OrderStatus.NoShow:
                    return "No show";
                default:
                    // Covers null, values of other types, and any status not listed above.
                    return "Unknown";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
