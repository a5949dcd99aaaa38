// Stand-in for the company's booking server: its in-memory state (the seeded company configuration, accounts, sessions, orders, vehicles).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace BeltaFen.Server
{
    public sealed class Store
    {
        public const string Waiting = "wosWAITING", Assigned = "wosASSIGNED", Arrived = "wosARRIVED", Loaded = "wosLOADED",
            Done = "wosDONE", Scheduled = "wosSCHED", Cancelled = "wosCANCELLED", NoShow = "wosNOSHOW";
        // OrderStatus numbers of the client: Created 2, Canceled 3, Completed 4.
        public const int StatusCreated = 2, StatusCanceled = 3, StatusCompleted = 4;

        readonly Random _random = new Random();
        int _nextIbsOrderId = 10001;

        public Store(Seed seed) { Seed = seed; }

        public Seed Seed { get; }
        public Dictionary<string, string> ServerSettings => Seed.ServerSettings;
        public List<Vehicle> Vehicles => Seed.Vehicles;
        public List<Account> Accounts { get; } = new List<Account>();
        public Dictionary<string, Guid> Sessions { get; } = new Dictionary<string, Guid>();
        public List<Order> Orders { get; } = new List<Order>();

        public static Store Load(JsonSerializerOptions options)
        {
            var path = Path.Combine(AppContext.BaseDirectory, "seed.json");
            if (!File.Exists(path))
                path = Path.Combine(Path.GetDirectoryName(typeof(Store).Assembly.Location) ?? ".", "seed.json");
            return new Store(JsonSerializer.Deserialize<Seed>(File.ReadAllText(path), options));
        }

        public bool Setting(string key) => ServerSettings.TryGetValue(key, out var v) && v.Equals("true", StringComparison.OrdinalIgnoreCase);

        public Account FindAccount(string email) =>
            Accounts.FirstOrDefault(a => string.Equals(a.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

        public Account AccountForSession(string sessionId) =>
            sessionId != null && Sessions.TryGetValue(sessionId, out var id) ? Accounts.FirstOrDefault(a => a.Id == id) : null;

        public string OpenSession(Account account)
        {
            var session = Guid.NewGuid().ToString("N");
            Sessions[session] = account.Id;
            return session;
        }

        /// <summary>Writes a new code to the log, the SMS gateway's stand-in.</summary>
        public void SendConfirmationCode(Account account, string phone)
        {
            account.ConfirmationCode = _random.Next(1000, 10000).ToString();
            Console.WriteLine($"[sms] To {phone}: your confirmation code for {account.Email} is {account.ConfirmationCode}");
        }

        public string NewTemporaryPassword()
        {
            const string chars = "abcdefghjkmnpqrstuvwxyz23456789";
            return new string(Enumerable.Range(0, 8).Select(_ => chars[_random.Next(chars.Length)]).ToArray());
        }

        public int NextIbsOrderId() => _nextIbsOrderId++;

        public Tariff TariffFor(int? vehicleTypeId) =>
            Seed.Tariffs.FirstOrDefault(t => vehicleTypeId != null && t.VehicleTypeId == vehicleTypeId) ?? Seed.Tariffs.First(t => t.VehicleTypeId == null);

        public int DurationSeconds(double metres) => (int)Math.Round(metres / (Seed.AverageSpeedKmh * 1000 / 3600));

        /// <summary>Distance (metres), duration at the seeded speed, and the tariff's price.</summary>
        public (double Metres, int Seconds, double Price) Trip(double lat1, double lng1, double lat2, double lng2, int? vehicleTypeId, int? seconds = null)
        {
            var metres = Geo.Metres(lat1, lng1, lat2, lng2);
            var duration = seconds ?? DurationSeconds(metres);
            return (metres, duration, TariffFor(vehicleTypeId).Price(metres, duration));
        }

        public string FormatDistance(double metres) =>
            ServerSettings.TryGetValue("DistanceFormat", out var f) && f == "Mile"
                ? $"{metres / 1609.344:0.0} mi" : $"{metres / 1000:0.0} km";

        public IEnumerable<Vehicle> FreeVehicles => Vehicles.Where(v => v.OrderId == null);

        /// <summary>One dispatch step per status poll: waiting, assigned, arrived, loaded, done. Scheduled and finished orders stay.</summary>
        public void Advance(Order order)
        {
            var vehicle = Vehicles.FirstOrDefault(v => v.VehicleNumber == order.VehicleNumber);
            switch (order.IBSStatusId)
            {
                case Waiting:
                    var typeId = order.VehicleTypeId;
                    var free = FreeVehicles.ToList();
                    var candidates = free.Any(v => v.VehicleTypeId == typeId) ? free.Where(v => v.VehicleTypeId == typeId) : free;
                    vehicle = candidates.OrderBy(v => Geo.Metres(v.Latitude, v.Longitude, order.PickupLatitude, order.PickupLongitude)).FirstOrDefault();
                    if (vehicle == null)
                        return;
                    vehicle.OrderId = order.Id;
                    order.VehicleNumber = vehicle.VehicleNumber;
                    order.IBSStatusId = Assigned;
                    Console.WriteLine($"[dispatch] Order {order.IbsOrderId} assigned to vehicle {vehicle.VehicleNumber} ({vehicle.Driver.FullName})");
                    break;
                case Assigned:
                    vehicle.Latitude = order.PickupLatitude;
                    vehicle.Longitude = order.PickupLongitude;
                    order.IBSStatusId = Arrived;
                    break;
                case Arrived:
                    order.IBSStatusId = Loaded;
                    if (order.ChargeTypeId == 3 || order.ChargeTypeId == 7)
                    {
                        order.IsPaired = true;
                        order.UnpairingTimeOut = DateTime.UtcNow.AddSeconds(Seed.PaymentSettings.Num("UnpairingTimeOut") ?? 0);
                    }
                    break;
                case Loaded:
                    var trip = Trip(order.PickupLatitude, order.PickupLongitude, order.DropOffLatitude ?? order.PickupLatitude,
                        order.DropOffLongitude ?? order.PickupLongitude, order.VehicleTypeId);
                    order.Fare = Math.Round(trip.Price, 2);
                    if (order.DropOffLatitude != null)
                    {
                        vehicle.Latitude = order.DropOffLatitude.Value;
                        vehicle.Longitude = order.DropOffLongitude.Value;
                    }
                    vehicle.OrderId = null;
                    order.IBSStatusId = Done;
                    order.Status = StatusCompleted;
                    Console.WriteLine($"[dispatch] Order {order.IbsOrderId} done, fare {order.Fare:0.00}");
                    break;
            }
        }

        public void Release(Order order)
        {
            var vehicle = Vehicles.FirstOrDefault(v => v.OrderId == order.Id);
            if (vehicle != null)
                vehicle.OrderId = null;
        }
    }

    public sealed class Seed
    {
        public Dictionary<string, string> ServerSettings { get; set; }
        public double AverageSpeedKmh { get; set; }
        public JsonObject ReferenceData { get; set; }
        public JsonObject PaymentSettings { get; set; }
        public JsonArray VehicleTypes { get; set; }
        public List<Vehicle> Vehicles { get; set; }
        public List<Tariff> Tariffs { get; set; }
        public List<Place> Places { get; set; }
        public List<PopularAddress> PopularAddresses { get; set; }
        public JsonArray PickupPoints { get; set; }
        public JsonArray Promotions { get; set; }
        public JsonObject Terms { get; set; }
        public JsonArray RatingTypes { get; set; }
        public JsonObject NotificationSettings { get; set; }
        public JsonObject PrivacyPolicy { get; set; }
        public JsonObject AppInfo { get; set; }
        public List<ChargeAccount> ChargeAccounts { get; set; }
        public JsonArray Airlines { get; set; }
        public List<Flight> Flights { get; set; }
    }

    public sealed class Account
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Email { get; set; }
        public string Password { get; set; }
        public string Phone { get; set; }
        public string Language { get; set; }
        public bool IsConfirmed { get; set; }
        public string ConfirmationCode { get; set; }
        public DateTime CreatedDate { get; set; } = DateTime.Now;
        public DateTime? LastConfirmationDate { get; set; }
        public int? DefaultTipPercent { get; set; }
        public Guid? HomeAddressId { get; set; }
        public Guid? WorkAddressId { get; set; }
        public BookingSettings Settings { get; set; } = new BookingSettings();
        public List<JsonObject> Addresses { get; } = new List<JsonObject>();
        public List<CreditCard> CreditCards { get; } = new List<CreditCard>();
        public JsonObject NotificationSettings { get; set; }
        public Dictionary<string, int> PushTokens { get; } = new Dictionary<string, int>();
    }

    public sealed class BookingSettings
    {
        public string Name { get; set; }
        public Country Country { get; set; }
        public string Phone { get; set; }
        public int Passengers { get; set; } = 1;
        public int? VehicleTypeId { get; set; }
        public int? ChargeTypeId { get; set; }
        public int? ProviderId { get; set; }
        public string AccountNumber { get; set; }
        public string CustomerNumber { get; set; }
        public JsonNode PayBack { get; set; }
    }

    public sealed class Country
    {
        public string Code { get; set; }
    }

    public sealed class CreditCard
    {
        public Guid CreditCardId { get; set; }
        public string Label { get; set; }
        public string Last4Digits { get; set; }
        public string NameOnCard { get; set; }
        public string ExpirationMonth { get; set; }
        public string ExpirationYear { get; set; }
        public string CreditCardCompany { get; set; }
        public string ZipCode { get; set; }
        public bool IsDefault { get; set; }
        [JsonIgnore] public string Token { get; set; }
    }

    public sealed class Order
    {
        public Guid Id { get; set; }
        public Guid AccountId { get; set; }
        public int IbsOrderId { get; set; }
        /// <summary>The CreateOrderRequest as the app sent it (without the CVV).</summary>
        public JsonObject Request { get; set; }
        public DateTime CreatedDate { get; set; } = DateTime.Now;
        public DateTime PickupDate { get; set; }
        public bool IsScheduled { get; set; }
        public string IBSStatusId { get; set; }
        public int Status { get; set; } = Store.StatusCreated;
        public string VehicleNumber { get; set; }
        public double? Fare { get; set; }
        public double? TipPercent { get; set; }
        public bool IsPaired { get; set; }
        public bool CofConfirmed { get; set; }
        public DateTime UnpairingTimeOut { get; set; }
        public List<string> DriverMessages { get; } = new List<string>();
        public JsonObject Rating { get; set; }

        public double PickupLatitude => Request.Get("PickupAddress").Num("Latitude") ?? 0;
        public double PickupLongitude => Request.Get("PickupAddress").Num("Longitude") ?? 0;
        public double? DropOffLatitude => HasDropOff ? Request.Get("DropOffAddress").Num("Latitude") : null;
        public double? DropOffLongitude => HasDropOff ? Request.Get("DropOffAddress").Num("Longitude") : null;
        bool HasDropOff => Geo.Valid(Request.Get("DropOffAddress").Num("Latitude"), Request.Get("DropOffAddress").Num("Longitude"));
        public int? VehicleTypeId => (int?)Request.Get("Settings").Num("VehicleTypeId");
        public int? ChargeTypeId => (int?)Request.Get("Settings").Num("ChargeTypeId");
        public bool IsActive => IBSStatusId != Store.Done && IBSStatusId != Store.Cancelled && IBSStatusId != Store.NoShow;
    }

    public sealed class Vehicle
    {
        public string VehicleNumber { get; set; }
        public int VehicleTypeId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DriverInfos Driver { get; set; }
        [JsonIgnore] public Guid? OrderId { get; set; }
    }

    public sealed class DriverInfos
    {
        public string FullName { get; set; }
        public string VehicleMake { get; set; }
        public string VehicleModel { get; set; }
        public string VehicleColor { get; set; }
        public string VehicleRegistration { get; set; }
        public string DriverPhotoUrl { get; set; }
    }

    public sealed class Tariff
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        public int? VehicleTypeId { get; set; }
        public double FlatRate { get; set; }
        public double KilometricRate { get; set; }
        public double PerMinutePrice { get; set; }
        public double MinimumRate { get; set; }

        public double Price(double metres, int seconds) =>
            Math.Round(Math.Max(MinimumRate, FlatRate + metres / 1000 * KilometricRate + seconds / 60.0 * PerMinutePrice), 2);
    }

    public sealed class Place
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string StreetNumber { get; set; }
        public string Street { get; set; }
        public string SubLocality { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string StateCode { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public string StreetAddress => $"{StreetNumber} {Street}";
        public string CityState => $"{City}, {StateCode}";
        public string FullAddress => $"{StreetAddress}, {CityState} {PostalCode}";
    }

    public sealed class PopularAddress
    {
        public Guid Id { get; set; }
        public string PlaceId { get; set; }
        public string BuildingName { get; set; }
        public int AddressLocationType { get; set; }
        public string LocationBasedBookingCode { get; set; }
        public double Range { get; set; }
    }

    public sealed class ChargeAccount
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string AccountNumber { get; set; }
        public string CustomerNumber { get; set; }
        public List<AccountQuestion> Questions { get; set; }
    }

    public sealed class AccountQuestion
    {
        public int Id { get; set; }
        public string Question { get; set; }
        public string Answer { get; set; }
    }

    public sealed class Flight
    {
        public string Carrier { get; set; }
        public string FlightNumber { get; set; }
        public string DepartureAirport { get; set; }
        public string ArrivalAirport { get; set; }
        public string DepartureTime { get; set; }
        public string ArrivalTime { get; set; }
        public string DepartureTerminal { get; set; }
        public string ArrivalTerminal { get; set; }
    }

    public static class Geo
    {
        public static double Metres(double lat1, double lng1, double lat2, double lng2)
        {
            const double r = 6371000;
            double rad(double d) => d * Math.PI / 180;
            var a = Math.Pow(Math.Sin(rad(lat2 - lat1) / 2), 2) + Math.Cos(rad(lat1)) * Math.Cos(rad(lat2)) * Math.Pow(Math.Sin(rad(lng2 - lng1) / 2), 2);
            return 2 * r * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        public static bool Valid(double? lat, double? lng) =>
            lat != null && lng != null && lat != 0 && lng != 0 && Math.Abs(lat.Value) <= 90 && Math.Abs(lng.Value) <= 180;
    }
}
