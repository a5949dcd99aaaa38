namespace BeltaFen.Core.Enumerations
{
    /// <summary>
    /// Unspecified is fixed at 0, so a default-initialised value reads as Unspecified; the others
    /// follow as 1 to 5.
    /// </summary>
    public enum AddressLocationType
    {
        /// <summary>
        /// Unspecified.
        /// </summary>
        Unspecified = 0,
        /// <summary>
        /// Airport.
        /// </summary>
        Airport,
        /// <summary>
        /// Train.
        /// </summary>
        Train,
        /// <summary>
        /// Home.
        /// </summary>
        Home,
        /// <summary>
        /// Work.
        /// </summary>
        Work,
        /// <summary>
        /// PickupPoint.
        /// </summary>
        PickupPoint
    } ;
}
