/*
 * Nested classes mirror a directions reply: each Route holds Legs, each Leg holds Steps, and every
 * level repeats Duration, Distance and start and end location objects. No attributes set JSON
 * names here, so the property spellings, underscores included, are what any name-based mapping
 * matches, and renaming Overview_polyline or Start_address changes that match. Start_Location,
 * End_Location, Southwest and Northeast are four distinct types with identical Lat and Lng fields,
 * so one cannot be assigned where another is expected.
 */
using System.Collections.Generic;
using BeltaFen.Core.Enumerations;

namespace BeltaFen.Core.Models.Google
{
    public class DirectionResponse
    {
        public ResultStatus Status { get; set; }
        /// <summary>
        /// Lowercase unlike its siblings; this spelling is the name that a name-based mapping
        /// matches.
        /// </summary>
        public Geocoded_Waypoints[] geocoded_waypoints { get; set; }
        public Route[] Routes { get; set; }
    }

    public class Geocoded_Waypoints
    {
        public string Geocoder_status { get; set; }
        public string Place_id { get; set; }
        public string[] Types { get; set; }
    }

    public class Route
    {
        public string Summary { get; set; }
        public List<Leg> Legs { get; set; }
        public string Copyrights { get; set; }
        public Overview_Polyline Overview_polyline { get; set; }
        public object[] Warnings { get; set; }
        public int[] Waypoint_order { get; set; }
        public Bounds Bounds { get; set; }
    }
    public class Overview_Polyline
    {
        public string Points { get; set; }
    }

    public class Bounds
    {
        public Southwest Southwest { get; set; }
        public Northeast Northeast { get; set; }
    }

    public class Southwest
    {
        /// <summary>
        /// Lat and Lng are float, not double as in Place: near 45 degrees the float step is 2^-18,
        /// about 0.0000038 degrees, so finer input is rounded.
        /// </summary>
        public float Lat { get; set; }
        public float Lng { get; set; }
    }

    public class Northeast
    {
        public float Lat { get; set; }
        public float Lng { get; set; }
    }

    public class Leg
    {
        public Step[] Steps { get; set; }
        public Duration Duration { get; set; }
        public Distance Distance { get; set; }
        public Start_Location Start_location { get; set; }
        public End_Location End_location { get; set; }
        public string Start_address { get; set; }
        public string End_address { get; set; }
    }

    public class Duration
    {
        /// <summary>
        /// Value is an int beside a preformatted Text, and nothing here converts one into the
        /// other.
        /// </summary>
        public int Value { get; set; }
        public string Text { get; set; }
    }

    public class Distance
    {
        public int Value { get; set; }
        public string Text { get; set; }
    }

    public class Start_Location
    {
        public float Lat { get; set; }
        public float Lng { get; set; }
    }

    public class End_Location
    {
        public float Lat { get; set; }
        public float Lng { get; set; }
    }

    public class Step
    {
        public string Travel_mode { get; set; }
        public Start_Location Start_location { get; set; }
        public End_Location End_location { get; set; }
        public Polyline Polyline { get; set; }
        public Duration Duration { get; set; }
        public string Html_instructions { get; set; }
        public Distance Distance { get; set; }
    }

    public class Polyline
    {
        public string Points { get; set; }
    }
}
