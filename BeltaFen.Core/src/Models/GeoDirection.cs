namespace BeltaFen.Core.Models
{
    public class GeoDirection
    {
        /// <summary>
        /// Travel time in seconds.
        /// </summary>
        public int? Duration { get; set; }
    }
}
