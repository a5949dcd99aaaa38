namespace BeltaFen.Core.Enumerations
{
    public enum OrderAddressType
    {
        /// <summary>
        /// The pickup location.
        /// </summary>
        Pickup,
        /// <summary>
        /// The drop off location.
        /// </summary>
        Destination,
        /// <summary>
        /// ChangePickup and ChangeDestination are 2 and 3. None is 4, not 0, so an unset value
        /// means Pickup.
        /// </summary>
        ChangePickup,
        ChangeDestination,
        None

    }
}
