// Stand-in for the outside web APIs the app calls: HERE autosuggest, FlightStats airlines and flight status, Google-style directions, and the geocoding the Xamarin.Essentials stand-in asks for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static BeltaFen.Server.StandInServer;

namespace BeltaFen.Server
{
    static class OutsideEndpoints
    {
        const string HereHost = "https://places.ls.hereapi.com";

        public static void Map(IEndpointRouteBuilder app, Store store)
        {
            // in={lat},{lng};r={metres}; q matches when each of its words is in the place's name or address.
            app.MapGet("/places/v1/autosuggest", (HttpRequest request) =>
            {
                var words = ((string)request.Query["q"] ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var area = ((string)request.Query["in"] ?? "").Split(';');
                var centre = area[0].Split(',');
                double? lat = ParseNumber(centre[0]), lng = centre.Length > 1 ? ParseNumber(centre[1]) : null;
                var radius = area.Skip(1).Where(p => p.StartsWith("r=")).Select(p => ParseNumber(p[2..])).FirstOrDefault();
                var size = (int?)ParseNumber(request.Query["size"]) ?? 5;
                var results = store.Seed.Places
                    .Select(p => new { p, d = Geo.Valid(lat, lng) ? Geo.Metres(lat.Value, lng.Value, p.Latitude, p.Longitude) : 0 })
                    .Where(x => words.All(w => (x.p.Name + " " + x.p.FullAddress).Contains(w, StringComparison.OrdinalIgnoreCase)))
                    .Where(x => radius is not > 0 || x.d <= radius)
                    .OrderBy(x => x.d).Take(size)
                    .Select(x => new
                    {
                        title = x.p.Name, vicinity = x.p.FullAddress, position = new[] { x.p.Latitude, x.p.Longitude },
                        distance = Math.Round(x.d), href = $"{HereHost}/places/v1/places/{x.p.Id}", id = x.p.Id, resultType = "place",
                    });
                return Json(new { results = results.ToList() });
            });

            app.MapGet("/flex/airlines/rest/v1/json/active", () => Json(new
            {
                Airlines = store.Seed.Airlines.Select(a =>
                {
                    var airline = a.DeepClone();
                    airline["NameSort"] = a.Str("Name")[..1].ToUpperInvariant();
                    airline["displayname"] = $"{a.Str("fs")} - {a.Str("Name")}";
                    airline["active"] = true;
                    return airline;
                }).ToList(),
            }));

            app.MapGet("/flex/flightstatus/rest/v2/json/flight/status/{carrier}/{flight}/{direction}/{year:int}/{month:int}/{day:int}",
                (HttpRequest request, string carrier, string flight, string direction, int year, int month, int day) =>
            {
                DateTime date;
                try { date = new DateTime(year, month, day); }
                catch (ArgumentOutOfRangeException) { return Error("InvalidDate"); }
                // Every seeded flight with this carrier and number matches on any day. Its seeded
                // times are placed on the asked date, and its status is always S, scheduled. The
                // FlightStats API instead returns only the flights operating that day, with their
                // live status.
                var statuses = FindFlights(store, carrier, flight, direction == "arr", request.Query["airport"]).Select(f => new
                {
                    carrierFsCode = f.Carrier, flightNumber = f.FlightNumber, departureAirportFsCode = f.DepartureAirport, arrivalAirportFsCode = f.ArrivalAirport,
                    departureDate = new { dateLocal = LocalTime(date, f.DepartureTime) },
                    arrivalDate = new { dateLocal = LocalTime(date, f.ArrivalTime) },
                    status = "S",
                    // A flight without terminal data has no airport resources block.
                    airportResources = f.DepartureTerminal == null && f.ArrivalTerminal == null ? null : new { departureTerminal = f.DepartureTerminal, arrivalTerminal = f.ArrivalTerminal },
                });
                return Json(new { FlightStatuses = statuses.ToList() });
            });

            app.MapGet("/maps/api/directions/json", (HttpRequest request) =>
            {
                var o = ((string)request.Query["origin"] ?? "").Split(',');
                var d = ((string)request.Query["destination"] ?? "").Split(',');
                double? lat1 = ParseNumber(o[0]), lng1 = o.Length > 1 ? ParseNumber(o[1]) : null, lat2 = ParseNumber(d[0]), lng2 = d.Length > 1 ? ParseNumber(d[1]) : null;
                if (!Geo.Valid(lat1, lng1) || !Geo.Valid(lat2, lng2))
                    return Json(new { status = "INVALID_REQUEST", routes = Array.Empty<object>() });
                // The distance comes from the two end points alone, and the route is one leg with
                // one step straight between them. The Google Directions API instead follows the
                // road network and gives turn-by-turn steps.
                var metres = (int)Math.Round(Geo.Metres(lat1.Value, lng1.Value, lat2.Value, lng2.Value));
                var seconds = store.DurationSeconds(metres);
                var distance = new { value = metres, text = store.FormatDistance(metres) };
                // The duration text is always whole minutes and at least 1, so 3,700 seconds
                // rounds to "62 min". Google writes hours and "mins" instead, as in "1 hour 2
                // mins".
                var duration = new { value = seconds, text = $"{Math.Max(1, (int)Math.Round(seconds / 60.0))} min" };
                var start = new { lat = lat1.Value, lng = lng1.Value };
                var end = new { lat = lat2.Value, lng = lng2.Value };
                // Only the origin and destination are encoded, so a map draws one straight segment
                // instead of the road shape Google returns.
                var polyline = new { points = Polyline((lat1.Value, lng1.Value), (lat2.Value, lng2.Value)) };
                return Json(new
                {
                    status = "OK",
                    routes = new[]
                    {
                        new
                        {
                            summary = "Direct", copyrights = "BeltaFen stand-in", overview_polyline = polyline, warnings = Array.Empty<object>(), waypoint_order = Array.Empty<int>(),
                            bounds = new { southwest = new { lat = Math.Min(lat1.Value, lat2.Value), lng = Math.Min(lng1.Value, lng2.Value) }, northeast = new { lat = Math.Max(lat1.Value, lat2.Value), lng = Math.Max(lng1.Value, lng2.Value) } },
                            legs = new[]
                            {
                                new
                                {
                                    distance, duration, start_location = start, end_location = end, start_address = request.Query["origin"].ToString(), end_address = request.Query["destination"].ToString(),
                                    steps = new[] { new { travel_mode = "DRIVING", start_location = start, end_location = end, polyline, duration, distance, html_instructions = "Drive to the destination" } },
                                },
                            },
                        },
                    },
                });
            });

            app.MapGet("/geocoding/placemarks", (HttpRequest request) =>
            {
                double? lat = ParseNumber(request.Query["latitude"]), lng = ParseNumber(request.Query["longitude"]);
                if (!Geo.Valid(lat, lng))
                    return Json(Array.Empty<object>());
                return Json(store.Seed.Places.OrderBy(p => Geo.Metres(lat.Value, lng.Value, p.Latitude, p.Longitude)).Take(5).Select(p => new
                {
                    FeatureName = p.Name, SubThoroughfare = p.StreetNumber, Thoroughfare = p.Street, p.SubLocality, Locality = p.City, SubAdminArea = p.City,
                    AdminArea = p.State, p.PostalCode, p.CountryCode, p.CountryName, p.Latitude, p.Longitude,
                }).ToList());
            });

            // Also matches a longer text that holds a place's street address (the app passes whole display addresses).
            app.MapGet("/geocoding/locations", (HttpRequest request) =>
            {
                var text = ((string)request.Query["address"] ?? "").Trim();
                return Json(store.Seed.Places.Where(p => text.Length > 0 && ((p.Name + " " + p.FullAddress).Contains(text, StringComparison.OrdinalIgnoreCase)
                    || text.Contains(p.StreetAddress, StringComparison.OrdinalIgnoreCase)))
                    .Select(p => new { p.Latitude, p.Longitude }).ToList());
            });
        }

        static IEnumerable<Flight> FindFlights(Store store, string carrier, string number, bool arriving, string airport) =>
            store.Seed.Flights.Where(f => string.Equals(f.Carrier, carrier, StringComparison.OrdinalIgnoreCase) && f.FlightNumber == number?.Trim().TrimStart('0')
                && (string.IsNullOrEmpty(airport) || string.Equals(arriving ? f.ArrivalAirport : f.DepartureAirport, airport, StringComparison.OrdinalIgnoreCase)));

        static string LocalTime(DateTime date, string time) => date.Add(TimeSpan.Parse(time)).ToString("yyyy-MM-ddTHH:mm:ss.fff");

        /// <summary>Google's encoded polyline of the given points.</summary>
        static string Polyline(params (double Lat, double Lng)[] points)
        {
            var sb = new StringBuilder();
            long lastLat = 0, lastLng = 0;
            void encode(long v)
            {
                v = v < 0 ? ~(v << 1) : v << 1;
                while (v >= 0x20) { sb.Append((char)((0x20 | (v & 0x1f)) + 63)); v >>= 5; }
                sb.Append((char)(v + 63));
            }
            foreach (var (lat, lng) in points)
            {
                long la = (long)Math.Round(lat * 1e5), ln = (long)Math.Round(lng * 1e5);
                encode(la - lastLat);
                encode(ln - lastLng);
                (lastLat, lastLng) = (la, ln);
            }
            return sb.ToString();
        }
    }
}
