using System;
using System.Globalization;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Converters
{
    /// <summary>
    /// An order's fare as currency, or "N/A" when the order has none.
    /// </summary>
    public class OrderToTotalFareConverter : ChargeTypeIdToTextConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var order = value as Order;
            return order?.Fare != null ? $"{order.Fare:C}" : "N/A";
        }
    }
}
