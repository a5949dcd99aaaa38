// Stand-in for the company's booking server: company configuration (settings, reference data, payment and notification settings, terms, promotions, rating types, app info), vehicles, fares, directions, popular addresses and pickup points.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static BeltaFen.Server.StandInServer;

namespace BeltaFen.Server
{
    static class SystemEndpoints
    {
        public static void Map(RouteGroupBuilder open, RouteGroupBuilder api, Store store)
        {
            // Read before sign-in too (registration button, confirmation mode).
            open.MapGet("/settings", () => Json(store.ServerSettings));

            api.MapGet("/referencedata", () => Json(store.Seed.ReferenceData));
            api.MapGet("/settings/payments", () => Json(new { ClientPaymentSettings = store.Seed.PaymentSettings }));
            api.MapGet("/settings/notifications", () => Json(store.Seed.NotificationSettings));
            api.MapGet("/privacypolicyurl", () => Json(store.Seed.PrivacyPolicy));
            api.MapGet("/app/info", () => Json(store.Seed.AppInfo));
            api.MapGet("/admin/vehicletypes", () => Json(store.Seed.VehicleTypes));
            api.MapGet("/references/pickuppoint", () => Json(store.Seed.PickupPoints));

            api.MapGet("/termsandconditions", (HttpContext context) =>
            {
                var content = store.Seed.Terms.Str("Content") ?? "";
                context.Response.Headers.ETag = "\"" + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(content)))[..16] + "\"";
                return Json(store.Seed.Terms);
            });

            api.MapGet("/promotions", () =>
                Json(store.Seed.Promotions.Where(p => p.Date("ExpirationDate") is not DateTime end || end >= DateTime.Now).ToList()));

            api.MapGet("/ratingtypes/{language}", (string language) =>
            {
                var types = store.Seed.RatingTypes.Where(t => string.Equals(t.Str("Language"), language, StringComparison.OrdinalIgnoreCase)).ToList();
                return Json(types.Count > 0 ? types : store.Seed.RatingTypes.Where(t => t.Str("Language") == "en").ToList());
            });

            api.MapGet("/popularaddresses", () => Json(store.Seed.PopularAddresses.Select(p =>
            {
                var address = AddressOf(store, store.Seed.Places.First(x => x.Id == p.PlaceId));
                address["Id"] = p.Id;
                address["FriendlyName"] = p.BuildingName;
                address["BuildingName"] = p.BuildingName;
                address["AddressLocationType"] = p.AddressLocationType;
                address["LocationBasedBookingCode"] = p.LocationBasedBookingCode;
                address["Range"] = p.Range;
                address["AddressType"] = "popular";
                return address;
            }).ToList()));

            api.MapPost("/vehicles", async (HttpContext context) =>
            {
                var body = await Body(context);
                double lat = body.Num("Latitude") ?? 0, lng = body.Num("Longitude") ?? 0;
                var radius = body.Num("SearchRadius") is double r && r > 0 ? r : 20000;
                var typeId = (int?)body.Num("VehicleTypeId");
                return Json(store.FreeVehicles.Where(v => typeId is not > 0 || v.VehicleTypeId == typeId)
                    .Select(v => new { v.VehicleNumber, v.VehicleTypeId, v.Latitude, v.Longitude, Distance = Math.Round(Geo.Metres(lat, lng, v.Latitude, v.Longitude)) })
                    .Where(v => v.Distance <= radius).OrderBy(v => v.Distance).ToList());
            });

            api.MapGet("/fare", (HttpRequest request) =>
            {
                var q = request.Query;
                var duration = ParseNumber(q["TripDurationInSeconds"]);
                return Direction(store, q["PickupLatitude"], q["PickupLongitude"], q["DropoffLatitude"], q["DropoffLongitude"], q["vehicleType"], duration);
            });

            api.MapGet("/directions", (HttpRequest request) =>
            {
                var q = request.Query;
                return Direction(store, q["originLat"], q["originLng"], q["destLat"], q["destLng"], q["vehicleTypeId"], null);
            });
        }

        /// <summary>DirectionInfo: great-circle distance, its duration at the seeded speed (unless given), and the vehicle type's tariff.</summary>
        static IResult Direction(Store store, string lat1, string lng1, string lat2, string lng2, string vehicleType, double? seconds)
        {
            double? fromLat = ParseNumber(lat1), fromLng = ParseNumber(lng1), toLat = ParseNumber(lat2), toLng = ParseNumber(lng2);
            if (!Geo.Valid(fromLat, fromLng) || !Geo.Valid(toLat, toLng))
                return Error("InvalidCoordinates", "Both ends need a latitude and a longitude.");
            var trip = store.Trip(fromLat.Value, fromLng.Value, toLat.Value, toLng.Value, (int?)ParseNumber(vehicleType), seconds is > 0 ? (int)seconds : null);
            return Json(new
            {
                Distance = Math.Round(trip.Metres), trip.Price, TripDurationInSeconds = trip.Seconds,
                FormattedDistance = store.FormatDistance(trip.Metres), FormattedPrice = "$" + trip.Price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
            });
        }
    }
}
