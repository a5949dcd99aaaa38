namespace BeltaFen.Core.Models
{
    /// <summary>
    /// Present only while the order is paired for payment.
    /// </summary>
    public class OrderPairingDetail
    {
    }
}
