namespace BeltaFen.Core.Models
{
    /// <summary>
    /// Answer of the address save and update calls, compared by name.
    /// </summary>
    public enum AddressResult
    {
        OK
    }
}
