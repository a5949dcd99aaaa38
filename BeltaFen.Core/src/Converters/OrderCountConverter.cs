using System;
using System.Globalization;
using Xamarin.Forms;

namespace BeltaFen.Core.Converters
{
    /// <summary>
    /// True when a menu entry's count is above zero, so its badge shows.
    /// </summary>
    public class OrderCountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int count && count > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
