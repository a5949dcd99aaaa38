/*
 * Deserialization targets for a suggest reply and an address lookup, with every key named by
 * JsonProperty: Results lists titled Result entries, and a Location pairs a position with a
 * HEREAddress whose parts, postal code included, are all strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BeltaFen.Core.Models.HERE
{
	public class HEREAutoSuggestResponse
	{
		[JsonProperty("results")]
		public List<Result> Results { get; set; }
	}

	public class Result
	{
		[JsonProperty("title")]
		public string Title { get; set; }

		[JsonProperty("vicinity")]
		public string Vicinity { get; set; }

		/// <summary>
		/// Position is a bare float array; this class fixes neither its length nor its element
		/// order, so callers must check Length before indexing.
		/// </summary>
		[JsonProperty("position")]
		public float[] Position { get; set; }

		[JsonProperty("href")]
		public string Href { get; set; }
	}


	public class Location
	{
        [JsonProperty("position")]
        public float[] Position { get; set; }

        [JsonProperty("address")]
        public HEREAddress Address { get; set; }
	}

    public class HEREAddress
    {
        [JsonProperty("house")]
        public string House { get; set; }

        [JsonProperty("street")]
        public string Street { get; set; }

        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }

        [JsonProperty("district")]
        public string District { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("stateCode")]
        public string StateCode { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }
    }
}
