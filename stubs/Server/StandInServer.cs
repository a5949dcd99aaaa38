// Stand-in for the company's booking server and the outside web APIs (HERE, FlightStats, directions, geocoding, card tokenizer): start, stop and shared helpers.
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace BeltaFen.Server
{
    public sealed class StandInServer : IAsyncDisposable
    {
        readonly WebApplication _app;

        StandInServer(WebApplication app, Store store)
        {
            _app = app;
            Store = store;
        }

        /// <summary>The bound address, with the real port when the url asked for port 0.</summary>
        public string Url { get; private set; }
        public Store Store { get; }

        public static readonly JsonSerializerOptions JsonOptions = Configure(new JsonSerializerOptions());

        static JsonSerializerOptions Configure(JsonSerializerOptions o)
        {
            o.PropertyNamingPolicy = null;
            o.PropertyNameCaseInsensitive = true;
            o.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull;
            o.NumberHandling = JsonNumberHandling.AllowReadingFromString;
            o.ReadCommentHandling = JsonCommentHandling.Skip;
            return o;
        }

        public static async Task<StandInServer> StartAsync(string url)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls(url);
            builder.Services.ConfigureHttpJsonOptions(o => Configure(o.SerializerOptions));
            var app = builder.Build();
            var store = Store.Load(JsonOptions);

            // One request at a time: the store is plain collections.
            var gate = new SemaphoreSlim(1, 1);
            app.Use(async (context, next) =>
            {
                await gate.WaitAsync();
                try { await next(); }
                finally { gate.Release(); }
            });

            var open = app.MapGroup("/SyvoRio/api");
            var api = app.MapGroup("/SyvoRio/api").AddEndpointFilter(async (context, next) =>
            {
                var account = store.AccountForSession(context.HttpContext.Request.Headers["X-Session-Id"].FirstOrDefault());
                if (account == null)
                    return Error(StatusCodes.Status401Unauthorized, "Unauthorized", "A valid X-Session-Id header is required.");
                context.HttpContext.Items[nameof(Account)] = account;
                return await next(context);
            });
            AccountEndpoints.Map(open, api, store);
            OrderEndpoints.Map(api, store);
            SystemEndpoints.Map(open, api, store);
            OutsideEndpoints.Map(app, store);

            await app.StartAsync();
            var server = new StandInServer(app, store);
            server.Url = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return server;
        }

        public Task WaitForShutdownAsync() => _app.WaitForShutdownAsync();

        public async ValueTask DisposeAsync()
        {
            await _app.StopAsync();
            await _app.DisposeAsync();
        }

        // Helpers shared by the endpoint groups.

        public static Account Caller(HttpContext context) => (Account)context.Items[nameof(Account)];

        /// <summary>Reads the body as JSON whatever its content type; an empty or non-object body gives an empty object.</summary>
        public static async Task<JsonObject> Body(HttpContext context)
        {
            try
            {
                return await JsonNode.ParseAsync(context.Request.Body, new JsonNodeOptions { PropertyNameCaseInsensitive = true }) as JsonObject ?? new JsonObject();
            }
            catch (JsonException)
            {
                return new JsonObject();
            }
        }

        /// <summary>Strings travel as JSON strings ("OK").</summary>
        public static IResult Text(string value = "OK") => Results.Json(value, JsonOptions);

        /// <summary>A null answer is written as the JSON literal null.</summary>
        public static IResult Json(object value) => value == null ? Results.Content("null", "application/json") : Results.Json(value, JsonOptions);

        /// <summary>The error body carries the code both bare and under ResponseStatus, the two ways the app reads it.</summary>
        public static IResult Error(int status, string code, string message = null) =>
            Results.Json(new { ErrorCode = code, Message = message ?? code, ResponseStatus = new { ErrorCode = code, Message = message ?? code } }, JsonOptions, statusCode: status);

        public static IResult Error(string code, string message = null) => Error(StatusCodes.Status400BadRequest, code, message);

        public static double? ParseNumber(string text) =>
            double.TryParse(text?.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : null;

        public static JsonObject AddressOf(Store store, Place p) => new JsonObject
        {
            ["Id"] = Guid.Empty, ["FriendlyName"] = p.Name, ["FullAddress"] = p.FullAddress, ["AddressLine"] = p.StreetAddress,
            ["DisplayAddress"] = p.FullAddress, ["StreetAddress"] = p.StreetAddress, ["StreetNumber"] = p.StreetNumber, ["Street"] = p.Street,
            ["City"] = p.City, ["State"] = p.StateCode, ["ZipCode"] = p.PostalCode, ["CityState"] = p.CityState,
            ["Latitude"] = p.Latitude, ["Longitude"] = p.Longitude, ["HasLatLng"] = true, ["AddressType"] = "address",
        };

        public static object UserSettings(Account a) => new
        {
            a.Id, a.Email, a.Phone, a.CreatedDate, a.LastConfirmationDate, a.DefaultTipPercent, a.HomeAddressId, a.WorkAddressId,
            DefaultCreditCard = a.CreditCards.FirstOrDefault(c => c.IsDefault), a.Settings,
        };

        public static JsonObject OrderJson(Order o)
        {
            var json = (JsonObject)o.Request.DeepClone();
            json.Remove("Cvv");
            json["Id"] = o.Id;
            json["CreatedDate"] = o.CreatedDate;
            json["PickupDate"] = o.PickupDate;
            json["Status"] = o.Status;
            json["IBSOrderId"] = o.IbsOrderId;
            json["DisplayID"] = o.IbsOrderId.ToString();
            json["DisplayOrderId"] = o.IbsOrderId.ToString();
            json["IsScheduledRide"] = o.IsScheduled;
            json["Fare"] = o.Fare;
            json["Tip"] = o.Fare == null ? null : Math.Round(o.Fare.Value * (o.TipPercent ?? 0) / 100, 2);
            return json;
        }

        public static object StatusDetail(Store store, Order o)
        {
            var vehicle = store.Vehicles.FirstOrDefault(v => v.VehicleNumber == o.VehicleNumber);
            var onTrip = vehicle != null && (o.IBSStatusId == Store.Assigned || o.IBSStatusId == Store.Arrived || o.IBSStatusId == Store.Loaded);
            return new
            {
                OrderId = o.Id, IBSOrderId = o.IbsOrderId, o.IBSStatusId, IBSStatusDescription = Describe(o.IBSStatusId), o.Status, o.PickupDate,
                o.VehicleNumber, VehicleLatitude = onTrip ? vehicle.Latitude : (double?)null, VehicleLongitude = onTrip ? vehicle.Longitude : (double?)null,
                DisplayOrderId = o.IbsOrderId.ToString(), FareAvailable = o.Fare != null, o.UnpairingTimeOut,
                DriverInfos = vehicle?.Driver ?? new DriverInfos(),
            };
        }

        static string Describe(string statusId) => statusId switch
        {
            Store.Waiting => "Waiting for a vehicle",
            Store.Assigned => "Vehicle assigned",
            Store.Arrived => "Vehicle arrived",
            Store.Loaded => "Passenger on board",
            Store.Done => "Ride completed",
            Store.Scheduled => "Scheduled",
            Store.NoShow => "No show",
            _ => "Cancelled",
        };
    }

    /// <summary>Case-insensitive reads from JSON nodes sent by the app.</summary>
    public static class JsonRead
    {
        public static JsonNode Get(this JsonNode node, string key)
        {
            if (node is not JsonObject o)
                return null;
            if (o.TryGetPropertyValue(key, out var v))
                return v;
            return o.FirstOrDefault(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase)).Value;
        }

        public static string Str(this JsonNode node, string key) =>
            node.Get(key) is not JsonValue v ? null : v.TryGetValue<string>(out var s) ? s
            : v.GetValueKind() == JsonValueKind.String ? JsonSerializer.Deserialize<string>(v.ToJsonString()) : v.ToJsonString();

        public static double? Num(this JsonNode node, string key) =>
            node.Get(key) is JsonValue v ? (v.TryGetValue<double>(out var d) ? d : StandInServer.ParseNumber(node.Str(key))) : null;

        public static bool? Bool(this JsonNode node, string key) =>
            node.Get(key) is JsonValue v && v.TryGetValue<bool>(out var b) ? b : bool.TryParse(node.Str(key), out var p) ? p : null;

        public static Guid? Guid(this JsonNode node, string key) =>
            System.Guid.TryParse(node.Str(key), out var g) ? g : null;

        /// <summary>A date without an offset is the server's local time.</summary>
        public static DateTime? Date(this JsonNode node, string key) =>
            node.Get(key) is JsonValue v && v.TryGetValue<DateTime>(out var d) ? DateTime.SpecifyKind(d, d.Kind == DateTimeKind.Utc ? d.Kind : DateTimeKind.Local)
            : DateTime.TryParse(node.Str(key), CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var p) ? p : null;
    }
}
