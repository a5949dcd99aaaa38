// Stand-in for the company's booking server: orders (validate, create, list, status polling, cancel, delete), pairing, tip, card-on-file confirmation, unpair, driver messages and ratings.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static BeltaFen.Server.StandInServer;

namespace BeltaFen.Server
{
    static class OrderEndpoints
    {
        /// <summary>A pickup date further ahead than this makes a scheduled ride (the app sends no date for a ride within 10 minutes).</summary>
        const int ScheduleAfterMinutes = 5;

        public static void Map(RouteGroupBuilder api, Store store)
        {
            api.MapPost("/account/orders/validate/{forError}", async (HttpContext context) =>
            {
                var message = Validate(await Body(context));
                return Json(new { IsValid = message == null, HasError = message != null, HasWarning = false, SoftValidated = false, IsHardWarning = false, Message = message });
            });

            api.MapPost("/account/orders", async (HttpContext context) =>
            {
                var account = Caller(context);
                var body = await Body(context);
                if (Validate(body) is string message)
                    return Error("Create error", message);
                var request = (JsonObject)body.DeepClone();
                request.Remove("Cvv");
                var pickupDate = body.Date("PickupDate");
                var order = new Order
                {
                    Id = body.Guid("Id") is Guid id && id != Guid.Empty && store.Orders.All(o => o.Id != id) ? id : Guid.NewGuid(),
                    AccountId = account.Id, IbsOrderId = store.NextIbsOrderId(), Request = request,
                    IsScheduled = pickupDate > DateTime.Now.AddMinutes(ScheduleAfterMinutes),
                    TipPercent = body.Get("Payment").Num("TipPercent") ?? account.DefaultTipPercent,
                };
                order.PickupDate = pickupDate ?? order.CreatedDate;
                order.IBSStatusId = order.IsScheduled ? Store.Scheduled : Store.Waiting;
                store.Orders.Add(order);
                Console.WriteLine($"[dispatch] Order {order.IbsOrderId} ({order.Id}) created for {account.Email}: {order.IBSStatusId}, pickup {order.PickupDate:g}");
                return Json(StatusDetail(store, order));
            });

            api.MapGet("/account/orders", (HttpContext context) =>
                Json(store.Orders.Where(o => o.AccountId == Caller(context).Id).Select(OrderJson).ToList()));

            api.MapGet("/account/orders/status/active", (HttpContext context) =>
                Json(store.Orders.Where(o => o.AccountId == Caller(context).Id && o.IsActive).Select(o => StatusDetail(store, o)).ToList()));

            api.MapGet("/account/orders/{id:guid}", (HttpContext context, Guid id) =>
                Find(store, context, id) is Order o ? Json(OrderJson(o)) : NotFound());

            api.MapGet("/account/orders/{id:guid}/status", (HttpContext context, Guid id) =>
            {
                if (Find(store, context, id) is not Order order)
                    return NotFound();
                store.Advance(order);
                return Json(StatusDetail(store, order));
            });

            api.MapDelete("/account/orders/{id:guid}", (HttpContext context, Guid id) =>
            {
                if (Find(store, context, id) is not Order order)
                    return NotFound();
                store.Release(order);
                store.Orders.Remove(order);
                return Text();
            });

            api.MapPost("/account/orders/{id:guid}/cancel", (HttpContext context, Guid id) =>
            {
                if (Find(store, context, id) is not Order order)
                    return NotFound();
                if (!order.IsActive)
                    return Error(order.IBSStatusId == Store.Done ? "OrderAlreadyCompleted" : "OrderAlreadyCancelled");
                store.Release(order);
                order.IBSStatusId = Store.Cancelled;
                order.Status = Store.StatusCanceled;
                order.IsPaired = false;
                Console.WriteLine($"[dispatch] Order {order.IbsOrderId} cancelled");
                return Text();
            });

            api.MapGet("/account/orders/{id:guid}/pairing", (HttpContext context, Guid id) =>
            {
                if (Find(store, context, id) is not Order order)
                    return NotFound();
                return Json(order.IsPaired ? new { OrderId = order.Id, PairingCode = order.IbsOrderId.ToString(), AutoTipPercentage = order.TipPercent, order.CofConfirmed } : null);
            });

            api.MapPost("/account/orders/{id:guid}/pairing/tip", async (HttpContext context, Guid id) =>
            {
                var body = await Body(context);
                if (Find(store, context, id) is not Order order)
                    return NotFound();
                if (!order.IsActive)
                    return Error("OrderFinished");
                order.TipPercent = body.Num("AutoTipPercentage") ?? body.Num("amount") ?? order.TipPercent;
                return Text();
            });

            api.MapPost("/account/orders/{id:guid}/sendcofconfirmation", (HttpContext context, Guid id) =>
            {
                if (Find(store, context, id) is not Order order)
                    return NotFound();
                if (!order.IsPaired)
                    return Error("OrderNotPaired");
                order.CofConfirmed = true;
                return Text();
            });

            api.MapPost("/payments/unpair", async (HttpContext context) =>
            {
                var order = Find(store, context, (await Body(context)).Guid("orderId") ?? Guid.Empty);
                if (order == null || !order.IsPaired || !order.IsActive)
                    return Json(new { IsSuccessful = false, Message = "The order is not paired." });
                order.IsPaired = false;
                order.Request["Settings"] ??= new JsonObject();
                order.Request["Settings"]["ChargeTypeId"] = 1;
                return Json(new { IsSuccessful = true, Message = "Unpaired: the ride is paid in the car." });
            });

            api.MapPost("/vehicle/{vehicleNumber}/message", async (HttpContext context, string vehicleNumber) =>
            {
                var body = await Body(context);
                var order = Find(store, context, body.Guid("OrderId") ?? Guid.Empty);
                if (order == null || !order.IsActive || order.VehicleNumber != vehicleNumber)
                    return Error("VehicleNotAssigned", "This vehicle is not assigned to the order.");
                order.DriverMessages.Add(body.Str("Message"));
                Console.WriteLine($"[driver {vehicleNumber}] Message from the rider of order {order.IbsOrderId}: {body.Str("Message")}");
                return Text();
            });

            api.MapPost("/ratings", async (HttpContext context) =>
            {
                var body = await Body(context);
                if (Find(store, context, body.Guid("OrderId") ?? Guid.Empty) is not Order order)
                    return NotFound();
                if (order.IBSStatusId != Store.Done)
                    return Error("OrderNotCompleted");
                order.Rating = (JsonObject)body.DeepClone();
                return Text();
            });
        }

        static Order Find(Store store, HttpContext context, Guid id) =>
            store.Orders.FirstOrDefault(o => o.Id == id && o.AccountId == Caller(context).Id);

        static IResult NotFound() => Error("OrderNotFound", "There is no such order.");

        /// <summary>The message of the first failure: a missing pickup address or a pickup date in the past.</summary>
        static string Validate(JsonObject request)
        {
            var pickup = request.Get("PickupAddress");
            if (!Geo.Valid(pickup.Num("Latitude"), pickup.Num("Longitude")))
                return "A pickup address is required.";
            if (request.Date("PickupDate") is DateTime date && date < DateTime.Now.AddMinutes(-1))
                return "The pickup date is in the past.";
            return null;
        }
    }
}
