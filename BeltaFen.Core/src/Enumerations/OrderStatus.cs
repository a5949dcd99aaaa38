namespace BeltaFen.Core.Enumerations
{
    public enum OrderStatus
    {
        /// <summary>
        /// The status is Unknown.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// In the process of being paired (and might time out).
        /// </summary>
        Pending = 1,
        /// <summary>
        /// Paired with a vehicle/driver.
        /// </summary>
        Created = 2,
        /// <summary>
        /// Order was canceled.
        /// </summary>
        Canceled = 3,
        /// <summary>
        /// Order was completed.
        /// </summary>
        Completed = 4,
        /// <summary>
        /// Numbers are explicit, so keep them when adding members. NoShow is 99, leaving a gap
        /// after 7, so values are not contiguous.
        /// </summary>
        Removed = 5,
        /// <summary>
        /// Order timed out.
        /// </summary>
        TimedOut = 6,
        /// <summary>
        /// Order is waiting for payment.
        /// </summary>
        WaitingForPayment = 7,
        /// <summary>
        /// Driver cancelled the ride for passenger not showing up (RideLinq).
        /// </summary>
        NoShow = 99,
    }
}
