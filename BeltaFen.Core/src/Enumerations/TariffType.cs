namespace BeltaFen.Core.Enumerations
{
    /// <summary>
    /// Numbers are explicit, 0 to 4, with Default at 0 as the unset value; keep them when adding
    /// types.
    /// </summary>
    public enum TariffType
    {
        /// <summary>
        /// Default Tariff.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Rules the apply to each day of the week.
        /// </summary>
        Recurring = 1,
        /// <summary>
        /// Rules that apply to a specific day.
        /// </summary>
        Day = 2,
        /// <summary>
        /// Tariff for a vehicle type.
        /// </summary>
        VehicleDefault = 3,
        /// <summary>
        /// Tariff for a market (zone for surges).
        /// </summary>
        Market = 4
    }
}
