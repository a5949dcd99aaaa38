/*
 * Lists credit card brands plus a Generic value.
 */
namespace BeltaFen.Core.Enumerations
{
    public enum CreditCardCompaniesType
    {
        Visa,
        MasterCard,
        Amex,
        VisaElectron,
        Discover,
        Generic,
    }
}
