using System;

namespace BeltaFen.Core.Enumerations
{
    /// <summary>
    /// Extension of the <see cref="DayOfWeek"/> enumeration.
    /// </summary>
    [Flags]
    public enum DayOfTheWeek
    {
        /// <summary>
        /// Rate is never applicable
        /// </summary>
        None = 0,
        /// <summary>
        /// Rate applies to Sunday.
        /// </summary>
        Sunday = 1,
        /// <summary>
        /// Rate applies to Monday.
        /// </summary>
        Monday = 2,
        /// <summary>
        /// Rate applies to Tuesday.
        /// </summary>
        Tuesday = 4,
        /// <summary>
        /// Rate applies to Wednesday.
        /// </summary>
        Wednesday = 8,
        /// <summary>
        /// Rate applies to Thursday.
        /// </summary>
        Thursday = 16,
        /// <summary>
        /// Rate applies to Friday.
        /// </summary>
        Friday = 32,
        /// <summary>
        /// Rate applies to Saturday.
        /// </summary>
        Saturday = 64
    }
}
