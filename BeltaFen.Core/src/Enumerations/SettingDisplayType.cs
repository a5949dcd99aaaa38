namespace BeltaFen.Core.Enumerations
{
    /// <summary>
    /// Switch is 0, the value when no display type is set.
    /// </summary>
    public enum SettingDisplayType
    {
        /// <summary>
        /// Switch (Off/On)
        /// </summary>
        Switch,
        /// <summary>
        /// Text.
        /// </summary>
        Standard,
        /// <summary>
        /// Text that goes to a new page.
        /// </summary>
        Detail
    }
}
