using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Models;
using Xamarin.Forms;

namespace BeltaFen.Core.Converters
{
    /// <summary>
    /// The name of a charge type id from the company's reference data (PaymentsList), which the
    /// system settings service caches; empty for an id it does not list.
    /// </summary>
    public class ChargeTypeIdToTextConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return GetDisplay(GetReferenceSettings()?.PaymentsList, value as int?);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Blocks until the reference data is read; Task.Run keeps the wait off the caller's
        /// context, as SettingsViewModel does for the user settings.
        /// </summary>
        protected ReferenceSettingsDataResponse GetReferenceSettings()
        {
            var systemSettingsDataService = AppContainer.Resolve<ISystemSettingsDataService>();
            return Task.Run(() => systemSettingsDataService.GetReferenceSettingsAsync()).Result;
        }

        protected string GetDisplay(List<SystemSetting> list, int? id)
        {
            return list?.FirstOrDefault(s => s.Id == id)?.Display ?? string.Empty;
        }
    }
}
