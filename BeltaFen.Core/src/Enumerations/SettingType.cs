/*
 * Lists the kinds of user setting, from text and numeric values to dates, addresses, notifications
 * and tips.
 */
namespace BeltaFen.Core.Enumerations
{
    public enum SettingType
    {
        Email,
        Name,
        Text,
        ChargeType,
        VehicleType,
        Numeric,
        Date,
        BirthDate,
        PhoneNumber,
        Boolean,
        Address,
        Notifications,
        Password,
        CreditCardWarning,
        Tip,
    }
}
