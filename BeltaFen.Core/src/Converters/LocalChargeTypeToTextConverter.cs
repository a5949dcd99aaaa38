using System;
using System.Globalization;
using BeltaFen.Core.Constants;
using Xamarin.Forms;

namespace BeltaFen.Core.Converters
{
    /// <summary>
    /// The name of a charge type id from the app's own table (PaymentTypeConstants); empty for an
    /// id it does not know.
    /// </summary>
    public class LocalChargeTypeToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int chargeTypeId && PaymentTypeConstants.LookUpValues.ContainsKey(chargeTypeId)
                ? PaymentTypeConstants.LookUpValues[chargeTypeId]
                : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
