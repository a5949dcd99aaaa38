namespace BeltaFen.Core.Models
{
    /// <summary>
    /// A charge account's question; the rider's answer travels with the order.
    /// </summary>
    public class AccountQuestion
    {
        public int Id { get; set; }

        public string Question { get; set; }

        public string Answer { get; set; }
    }
}
