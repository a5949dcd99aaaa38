namespace BeltaFen.Core.Enumerations
{
    /// <summary>
    /// Server settings read by their name.
    /// </summary>
    public enum SettingsKey
    {
        ConfirmAddresses,
        DestinationIsRequired
    }
}
