// Stand-in for the company's booking server: accounts, sign-in, confirmation, passwords, user settings, addresses, charge accounts, push registration, credit cards and the card tokenizer.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static BeltaFen.Server.StandInServer;

namespace BeltaFen.Server
{
    static class AccountEndpoints
    {
        public static void Map(RouteGroupBuilder open, RouteGroupBuilder api, Store store)
        {
            open.MapPost("/account/register", async (HttpContext context) =>
            {
                var body = await Body(context);
                var email = body.Str("Email")?.Trim();
                if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(body.Str("Password")))
                    return Error("CreateAccount_InvalidRequest", "An email and a password are required.");
                if (store.FindAccount(email) != null)
                    return Error("EmailAlreadyUsed", "This email address is already used by another account.");
                var account = new Account
                {
                    Id = body.Guid("Id") is Guid id && id != Guid.Empty && store.Accounts.All(a => a.Id != id) ? id : Guid.NewGuid(),
                    Email = email, Password = body.Str("Password"), Phone = Digits(body.Str("Phone")), Language = body.Str("Language"),
                };
                account.Settings.Name = body.Str("Name");
                account.Settings.Phone = account.Phone;
                account.Settings.Country = new Country { Code = body.Get("Country").Str("Code") ?? "US" };
                account.Settings.VehicleTypeId = (int?)store.Seed.VehicleTypes.FirstOrDefault().Num("ReferenceDataVehicleId");
                account.Settings.ChargeTypeId = 1;
                store.Accounts.Add(account);
                if (store.Setting("SMSConfirmationEnabled"))
                    store.SendConfirmationCode(account, account.Phone);
                return Json(new { IsRegistered = true, AccountId = account.Id });
            });

            open.MapPost("/auth/credentials", async (HttpContext context) =>
            {
                var body = await Body(context);
                var account = store.FindAccount(body.Str("UserName"));
                if (account == null || account.Password != body.Str("Password"))
                    return Json(new { IsAuthenticated = false, IsAccountActivated = true, InvalidUserNamePassword = true });
                if (!account.IsConfirmed && store.Setting("SMSConfirmationEnabled"))
                    return Json(new { IsAuthenticated = false, IsAccountActivated = false, InvalidUserNamePassword = false });
                return Json(new { IsAuthenticated = true, IsAccountActivated = true, InvalidUserNamePassword = false, sessionId = store.OpenSession(account), userName = account.Email });
            });

            open.MapGet("/account/confirm/{email}/{code}/{isSms}", (string email, string code) =>
            {
                var account = store.FindAccount(email);
                if (account == null)
                    return Error("AccountNotFound");
                if (!account.IsConfirmed && account.ConfirmationCode != code?.Trim())
                    return Error("InvalidConfirmationCode", "The confirmation code is not valid.");
                account.IsConfirmed = true;
                account.LastConfirmationDate = DateTime.Now;
                account.ConfirmationCode = null;
                return Text();
            });

            open.MapGet("/account/GetConfirmationCode/{email}/{countryCode}/{phone}", (string email, string phone) =>
            {
                var account = store.FindAccount(email);
                if (account == null)
                    return Error("AccountNotFound");
                store.SendConfirmationCode(account, phone);
                return Json(true);
            });

            open.MapGet("/account/phone/{email}", (string email) =>
            {
                var account = store.FindAccount(email);
                return account == null ? Error("AccountNotFound")
                    : Json(new { account.Email, CountryCode = account.Settings.Country?.Code, PhoneNumber = account.Phone });
            });

            open.MapPost("/account/resetpassword/{email}", (string email) =>
            {
                var account = store.FindAccount(email);
                if (account == null)
                    return Error("AccountNotFound", "This email address is not registered.");
                account.Password = store.NewTemporaryPassword();
                Console.WriteLine($"[email] To {account.Email}: your temporary password is {account.Password}");
                return Text();
            });

            api.MapPost("/accounts/{accountId:guid}/updatePassword", async (HttpContext context, Guid accountId) =>
            {
                var account = Caller(context);
                var body = await Body(context);
                if (accountId != account.Id)
                    return Error("AccountMismatch");
                if (body.Str("CurrentPassword") != account.Password)
                    return Error("InvalidCurrentPassword", "The current password is not valid.");
                if (string.IsNullOrEmpty(body.Str("NewPassword")))
                    return Error("InvalidNewPassword");
                account.Password = body.Str("NewPassword");
                return Text();
            });

            api.MapGet("/account", (HttpContext context) => Json(UserSettings(Caller(context))));

            api.MapPut("/account/bookingsettings", async (HttpContext context) =>
            {
                var account = Caller(context);
                var body = await Body(context);
                var chargeTypeId = (int?)body.Num("ChargeTypeId");
                if (chargeTypeId == 2 && FindChargeAccount(store, body.Str("AccountNumber"), body.Str("CustomerNumber")) == null)
                    return Error(StatusCodes.Status401Unauthorized, "AccountCharge_InvalidAccountNumber", "Invalid charge account and customer number.");
                var email = body.Str("Email")?.Trim();
                if (!string.IsNullOrEmpty(email) && store.FindAccount(email) is Account other && other != account)
                    return Error("EmailAlreadyUsed");
                var s = account.Settings;
                account.Email = string.IsNullOrEmpty(email) ? account.Email : email;
                s.Name = body.Str("Name") ?? s.Name;
                s.Country = body.Get("Country") is JsonObject c ? new Country { Code = c.Str("Code") } : s.Country;
                account.Phone = s.Phone = Digits(body.Str("Phone")) is string phone && phone.Length > 0 ? phone : account.Phone;
                s.VehicleTypeId = (int?)body.Num("VehicleTypeId") ?? s.VehicleTypeId;
                s.ChargeTypeId = chargeTypeId ?? s.ChargeTypeId;
                s.ProviderId = (int?)body.Num("ProviderId");
                account.DefaultTipPercent = (int?)body.Num("DefaultTipPercent");
                s.AccountNumber = body.Str("AccountNumber");
                s.CustomerNumber = body.Str("CustomerNumber");
                s.PayBack = body.Get("PayBack")?.DeepClone();
                s.Passengers = body.Num("Passengers") is double p && p > 0 ? (int)p : s.Passengers;
                return Text();
            });

            api.MapGet("/account/addresses", (HttpContext context) => Json(Caller(context).Addresses));

            api.MapPost("/account/addresses", async (HttpContext context) =>
            {
                var account = Caller(context);
                var body = await Body(context);
                if (body.Get("Address") is not JsonObject address)
                    return Error("AddressMissing");
                var id = body.Guid("Id") is Guid g && g != Guid.Empty ? g : address.Guid("Id") is Guid a && a != Guid.Empty ? a : Guid.NewGuid();
                address = (JsonObject)address.DeepClone();
                address["Id"] = id;
                account.Addresses.RemoveAll(x => x.Guid("Id") == id);
                account.Addresses.Add(address);
                return Text();
            });

            api.MapPut("/account/addresses/{id:guid}", async (HttpContext context, Guid id) =>
            {
                var account = Caller(context);
                var body = await Body(context);
                var index = account.Addresses.FindIndex(x => x.Guid("Id") == id);
                if (index < 0 || body.Get("Address") is not JsonObject address)
                    return Error("AddressNotFound");
                address = (JsonObject)address.DeepClone();
                address["Id"] = id;
                account.Addresses[index] = address;
                return Text();
            });

            api.MapDelete("/account/addresses/{id:guid}", (HttpContext context, Guid id) =>
            {
                var account = Caller(context);
                if (account.Addresses.RemoveAll(x => x.Guid("Id") == id) == 0)
                    return Error("AddressNotFound");
                if (account.HomeAddressId == id) account.HomeAddressId = null;
                if (account.WorkAddressId == id) account.WorkAddressId = null;
                return Text();
            });

            api.MapGet("/account/addresses/history", (HttpContext context) =>
            {
                var account = Caller(context);
                var addresses = store.Orders.Where(o => o.AccountId == account.Id).OrderByDescending(o => o.CreatedDate)
                    .SelectMany(o => new[] { o.Request.Get("PickupAddress"), o.Request.Get("DropOffAddress") })
                    .OfType<JsonObject>().Where(a => Geo.Valid(a.Num("Latitude"), a.Num("Longitude")))
                    .GroupBy(a => a.Str("FullAddress") ?? $"{a.Num("Latitude")},{a.Num("Longitude")}").Select(g => g.First().DeepClone());
                return Json(addresses.ToList());
            });

            api.MapPost("/accounts/{accountId:guid}/UpdateAccountHomeAddress", async (HttpContext context, Guid accountId) =>
                SetHomeOrWork(Caller(context), accountId, (await Body(context)).Guid("AccountHomeAddressId"), (a, id) => a.HomeAddressId = id));

            api.MapPost("/accounts/{accountId:guid}/UpdateAccountWorkAddress", async (HttpContext context, Guid accountId) =>
                SetHomeOrWork(Caller(context), accountId, (await Body(context)).Guid("AccountWorkAddressId"), (a, id) => a.WorkAddressId = id));

            api.MapGet("/admin/accountscharge/{accountNumber}", (string accountNumber) =>
                FindChargeAccount(store, accountNumber, null) is ChargeAccount c ? Json(ChargeAccountJson(c, false))
                    : Error("AccountCharge_InvalidAccountNumber", "Unknown charge account."));

            api.MapGet("/admin/accountscharge/{accountNumber}/{customerNumber}/{hideAnswers}", (string accountNumber, string customerNumber, string hideAnswers) =>
                FindChargeAccount(store, accountNumber, customerNumber) is ChargeAccount c ? Json(ChargeAccountJson(c, hideAnswers.Equals("true", StringComparison.OrdinalIgnoreCase)))
                    : Error("AccountCharge_InvalidAccountNumber", "Unknown charge account and customer number."));

            api.MapGet("/settings/notifications/{accountId:guid}", (HttpContext context, Guid accountId) =>
            {
                var account = Caller(context);
                if (accountId != account.Id)
                    return Error("AccountMismatch");
                var settings = (JsonObject)(account.NotificationSettings ?? store.Seed.NotificationSettings).DeepClone();
                settings["Id"] = account.Id;
                return Json(settings);
            });

            api.MapPost("/settings/notifications/{accountId:guid}", async (HttpContext context, Guid accountId) =>
            {
                var account = Caller(context);
                if (accountId != account.Id || (await Body(context)).Get("NotificationSettings") is not JsonObject settings)
                    return Error("AccountMismatch");
                account.NotificationSettings = (JsonObject)settings.DeepClone();
                return Text();
            });

            api.MapPost("/account/pushnotifications/{token}", async (HttpContext context, string token) =>
            {
                var account = Caller(context);
                var body = await Body(context);
                if (body.Str("OldDeviceToken") is string old)
                    account.PushTokens.Remove(old);
                account.PushTokens[token] = (int)(body.Num("Platform") ?? 0);
                return Text();
            });

            api.MapGet("/account/creditcards", (HttpContext context) => Json(Caller(context).CreditCards));

            api.MapPost("/account/creditcards", async (HttpContext context) =>
            {
                var account = Caller(context);
                var body = await Body(context);
                if (string.IsNullOrEmpty(body.Str("Last4Digits")))
                    return Error("CreditCard_InvalidCard");
                account.CreditCards.Add(new CreditCard
                {
                    CreditCardId = body.Guid("CreditCardId") is Guid id && id != Guid.Empty ? id : Guid.NewGuid(),
                    Label = body.Str("Label"), Last4Digits = body.Str("Last4Digits"), NameOnCard = body.Str("NameOnCard"),
                    ExpirationMonth = body.Str("ExpirationMonth"), ExpirationYear = body.Str("ExpirationYear"),
                    CreditCardCompany = body.Str("CreditCardCompany"), ZipCode = body.Str("ZipCode"), Token = body.Str("Token"),
                    IsDefault = account.CreditCards.Count == 0,
                });
                return Text();
            });

            api.MapDelete("/account/creditcards/{id:guid}", (HttpContext context, Guid id) => Json(Caller(context).CreditCards.RemoveAll(c => c.CreditCardId == id) > 0));

            // The card is named in the body: these paths carry no id.
            api.MapPost("/account/creditcard/updatedefault", async (HttpContext context) =>
            {
                var account = Caller(context);
                return UpdateCard(account, await Body(context), (card, _) => account.CreditCards.ForEach(c => c.IsDefault = c == card));
            });

            api.MapPost("/account/creditcard/updatelabel", async (HttpContext context) =>
                UpdateCard(Caller(context), await Body(context), (c, b) => c.Label = b.Str("Label")));

            api.MapPost("/account/creditcard/updatezipcode", async (HttpContext context) =>
                UpdateCard(Caller(context), await Body(context), (c, b) => c.ZipCode = b.Str("ZipCode")));

            open.MapPost("/payments/tokenize", async (HttpContext context) =>
            {
                return Json(Tokenize(await Body(context)));
            });
        }

        static string Digits(string text) => text == null ? null : new string(text.Where(char.IsDigit).ToArray());

        static IResult SetHomeOrWork(Account account, Guid accountId, Guid? addressId, Action<Account, Guid?> set)
        {
            if (accountId != account.Id)
                return Error("AccountMismatch");
            if (addressId != null && addressId != Guid.Empty && account.Addresses.All(a => a.Guid("Id") != addressId))
                return Error("AddressNotFound");
            set(account, addressId == Guid.Empty ? null : addressId);
            return Text();
        }

        static IResult UpdateCard(Account account, JsonObject body, Action<CreditCard, JsonObject> update)
        {
            var card = account.CreditCards.FirstOrDefault(c => c.CreditCardId == body.Guid("CreditCardId"));
            if (card == null)
                return Error("CreditCard_NotFound");
            update(card, body);
            return Text();
        }

        /// <summary>A customer number that is empty or "0" (the app sends "0" when customer numbers are hidden) checks the account number alone.</summary>
        static ChargeAccount FindChargeAccount(Store store, string accountNumber, string customerNumber) =>
            store.Seed.ChargeAccounts.FirstOrDefault(c => c.AccountNumber == accountNumber?.Trim()
                && (string.IsNullOrEmpty(customerNumber) || customerNumber == "0" || c.CustomerNumber == customerNumber.Trim()));

        static object ChargeAccountJson(ChargeAccount c, bool hideAnswers) => new
        {
            c.Id, c.Name, c.AccountNumber, c.CustomerNumber,
            Questions = c.Questions.Select(q => new AccountQuestion { Id = q.Id, Question = q.Question, Answer = hideAnswers ? null : q.Answer }),
        };

        /// <summary>Checks the number (Luhn), the expiry (MMYY or MMYYYY, digits only) and the CVV, and hands out a token.</summary>
        static object Tokenize(JsonObject body)
        {
            var number = Digits(body.Str("accountNumber")) ?? "";
            var expiry = Digits(body.Str("expiryDate")) ?? "";
            var cvv = Digits(body.Str("cvv")) ?? "";
            var sum = number.Reverse().Select((c, i) => (c - '0') * (i % 2 == 1 ? 2 : 1)).Sum(d => d > 9 ? d - 9 : d);
            string failure = null;
            if (number.Length < 12 || number.Length > 19 || sum % 10 != 0)
                failure = "Invalid card number";
            else if (expiry.Length != 4 && expiry.Length != 6 || !int.TryParse(expiry[..2], out var month) || month < 1 || month > 12
                || new DateTime(int.Parse(expiry[2..]) + (expiry.Length == 4 ? 2000 : 0), month, 1).AddMonths(1) <= DateTime.Today)
                failure = "Invalid expiry date";
            else if (cvv.Length < 3 || cvv.Length > 4)
                failure = "Invalid CVV";
            if (failure != null)
                return new { responseMessage = failure, responseCode = 1 };
            var cardType = number[0] == '4' ? "Visa" : number.StartsWith("34") || number.StartsWith("37") ? "Amex"
                : number[0] == '5' || number[0] == '2' ? "MasterCard" : number.StartsWith("6") ? "Discover" : "Generic";
            return new { cardOnFileToken = Guid.NewGuid().ToString("N"), cardType, lastFour = number[^4..], responseMessage = "Success", responseCode = 0 };
        }
    }
}
