/*
 * Turns a card-type id bound from a view into the brand image shown beside a card; it works one
 * way only, so two-way bindings can't write a value back.
 */
using System;
using System.Globalization;
using BeltaFen.Core.Enumerations;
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
            // A value that is not a boxed int, including null, becomes a null int? and matches no
            // case, so it falls to default and gets no image.
            switch (value as int?)
            {
                case (int)CreditCardCompaniesType.Visa:
                // Visa Electron cards fall through to the same Visa image file.
                case (int)CreditCardCompaniesType.VisaElectron:
                    return ImageSource.FromFile("Visa.png");
                case (int)CreditCardCompaniesType.MasterCard:
                    return ImageSource.FromFile("MasterCard.png");
                case (int)CreditCardCompaniesType.Amex:
                    return ImageSource.FromFile("Amex.png");
                case (int)CreditCardCompaniesType.Discover:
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
