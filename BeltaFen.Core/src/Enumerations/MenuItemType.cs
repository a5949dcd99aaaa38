namespace BeltaFen.Core.Enumerations
{
    /// <summary>
    /// Menu item types.
    /// </summary>
    public enum MenuItemType
    {
        /// <summary>
        /// Ride mode.
        /// </summary>
        Ride,
        /// <summary>
        /// Payment settings.
        /// </summary>
        Payment,
        /// <summary>
        /// Notifications settings.
        /// </summary>
        Notifications,
        /// <summary>
        /// Promotions.
        /// </summary>
        Promos,
        /// <summary>
        /// App settings.
        /// </summary>
        Settings,
        /// <summary>
        /// Loggout from the app.
        /// </summary>
        Logout,
        /// <summary>
        /// History of the rides.
        /// </summary>
        History,
        /// <summary>
        /// Other.
        /// </summary>
        Other,
        /// <summary>
        /// About us.
        /// </summary>
        AboutUs,
        /// <summary>
        /// Support.
        /// </summary>
        EmailSupport,

        /// <summary>
        /// ScheduledRides and Tutorial are 10 and 11. Inserting any member before them renumbers
        /// them and every later value.
        /// </summary>
        ScheduledRides,

        Tutorial
    }
}
