/*
 * Pairs an optional numeric id with display text.
 */
namespace BeltaFen.Core.Models
{
    public class ListItem
    {
        public int? Id { get; set; }

        public string Display { get; set; }
    }
}
