namespace BeltaFen.Core.Models
{
    /// <summary>
    /// How FareEstimatorService estimates a fare, read by name from the "Direction.TarifMode"
    /// server setting; AppTarifTri (0) is the value when the setting is missing.
    /// </summary>
    public enum TarifMode
    {
        /// <summary>
        /// Route information, then the fare service.
        /// </summary>
        AppTarifTri,
        /// <summary>
        /// Route information for the order's vehicle type only.
        /// </summary>
        Ibs_Distance,
        /// <summary>
        /// Route information with the vehicle type's surcharge.
        /// </summary>
        Ibs_Zone,
        /// <summary>
        /// As AppTarifTri, then as Ibs_Zone when the fare comes back as zero.
        /// </summary>
        Both
    }
}
