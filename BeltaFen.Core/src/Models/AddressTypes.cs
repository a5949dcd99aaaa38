namespace BeltaFen.Core.Models
{
    /// <summary>
    /// Sent as Address.AddressType by number: "0" home, "1" work, "2" any other address.
    /// </summary>
    public enum AddressTypes
    {
        Home,
        Work,
        Address
    }
}
