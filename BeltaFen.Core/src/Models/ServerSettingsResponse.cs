/*
 * Holds settings as a ListViewGrouping of Setting name/value pairs.
 */
namespace BeltaFen.Core.Models
{
    public class ServerSettingsResponse
    {
        public ListViewGrouping<Setting> Settings { get; set; }
    }
}
