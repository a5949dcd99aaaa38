using Newtonsoft.Json;

namespace BeltaFen.Core.Models.HERE
{
	/// <summary>
	/// Detail of a place, read from the href of an autosuggest result.
	/// </summary>
	public class HEREPlaceResponse
	{
		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("location")]
		public Location Location { get; set; }
	}
}
