using System.Globalization;

namespace BeltaFen.Core.Contracts.Services.General
{
    /// <summary>
    /// Describes methods allowing to get the device locale info and set Thread Culture.
    /// </summary>
    public interface ILocalize
    {
        /// <summary>
        /// Gets current OS culture CultureInfo.
        /// </summary>
        CultureInfo GetCurrentCultureInfo();
        /// <summary>
        /// Takes a CultureInfo, such as the one GetCurrentCultureInfo returns.
        /// </summary>
        void SetLocale(CultureInfo ci);
    }
}
