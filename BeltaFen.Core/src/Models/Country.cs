namespace BeltaFen.Core.Models
{
    public class Country
    {
        /// <summary>
        /// Two-letter ISO code, e.g. "CA".
        /// </summary>
        public string Code { get; set; }
    }
}
