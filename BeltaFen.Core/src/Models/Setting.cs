/*
 * A single name/value pair, both strings, as grouped in ServerSettingsResponse.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Models
{
    public class Setting
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
