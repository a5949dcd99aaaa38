/*
 * Maps an autocomplete reply through JsonProperty names, so the JSON key predictions fills
 * AutoCompletePlaces despite the different name; deriving from EventArgs lets a whole result
 * travel as an event argument.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BeltaFen.Core.Models.Google
{
    public class AutoCompletePrediction
    {
        [JsonProperty("description")]
        public string Description { get; set; }
        [JsonProperty("id")]
        public string ID { get; set; }
        [JsonProperty("place_id")]
        public string Place_ID { get; set; }
        [JsonProperty("reference")]
        public string Reference { get; set; }
    }

    public class AutoCompleteResult : EventArgs
    {
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("predictions")]
        public List<AutoCompletePrediction> AutoCompletePlaces { get; set; }
    }
}
