/*
 * Maps a card company name to a bundled brand image for display. The binding is one-way only,
 * because ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BeltaFen.Core.Converters
{
    /// <summary>
    /// The brand image of a saved card's CreditCardCompany name; none for other companies.
    /// </summary>
    public class CardToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string becomes null and falls to the default case, giving no
            // image. Matching is exact and case-sensitive, so "visa" gets no image.
            switch (value as string)
            {
                case "Visa":
                // VisaElectron shares the Visa image.
                case "VisaElectron":
                    return ImageSource.FromFile("Visa.png");
                case "MasterCard":
                    return ImageSource.FromFile("MasterCard.png");
                case "Amex":
                    return ImageSource.FromFile("Amex.png");
                case "Discover":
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
