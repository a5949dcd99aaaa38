using System;
using System.Globalization;
using Xamarin.Forms;

namespace BeltaFen.Core.Converters
{
    /// <summary>
    /// The glyph of a charge type id, grouped as the settings page groups them: 3 and 7 card,
    /// 1 and 6 cash, anything else invoice.
    /// </summary>
    public class ChargeTypeToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var chargeTypeId = value as int?;
            return chargeTypeId == 3 || chargeTypeId == 7 ? "credit-card" : chargeTypeId == 1 || chargeTypeId == 6 ? "money-bill-alt" : "file-invoice-dollar";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
