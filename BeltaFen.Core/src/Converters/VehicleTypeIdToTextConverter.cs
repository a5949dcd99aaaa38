using System;
using System.Globalization;

namespace BeltaFen.Core.Converters
{
    /// <summary>
    /// The name of a vehicle type id from the company's reference data (VehiclesList).
    /// </summary>
    public class VehicleTypeIdToTextConverter : ChargeTypeIdToTextConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return GetDisplay(GetReferenceSettings()?.VehiclesList, value as int?);
        }
    }
}
