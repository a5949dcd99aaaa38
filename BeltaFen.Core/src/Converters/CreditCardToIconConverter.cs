using System;
using System.Globalization;
using Xamarin.Forms;

namespace BeltaFen.Core.Converters
{
    /// <summary>
    /// The brand image of a card type id as EditCreditCardUpdatedViewModel numbers them (0 Visa,
    /// 1 MasterCard, 2 Amex, 3 Visa Electron, 4 Discover); none for a generic card.
    /// </summary>
    public class CreditCardToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value as int?)
            {
                case 0:
                case 3:
                    return ImageSource.FromFile("Visa.png");
                case 1:
                    return ImageSource.FromFile("MasterCard.png");
                case 2:
                    return ImageSource.FromFile("Amex.png");
                case 4:
                    return ImageSource.FromFile("Discover.png");
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
