/*
 * Wraps the backend's order endpoints. Each method builds a URL from ApiConstants.BaseApiUrl with
 * a path under /SyvoRio/api and calls IGenericRepository with the session id from the settings
 * service. Most methods let exceptions reach the caller; Unpair and CleanUpOldOrders catch them
 * and return a failure value instead. GetOrders keeps the whole order history in the Akavache
 * cache under "OrderHistory" for five minutes and pages it locally, and DeleteOrderAsync
 * invalidates that entry. CleanUpOldOrders is built on GetActiveOrderStatus and CancelOrder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Akavache;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
    public class OrderService : BaseService, IOrderService
    {
        private readonly IGenericRepository _genericRepository;
        private readonly IUserSettingsDataService _userSettingsDataService;
        private readonly ISettingsService _settingsService;

        /// <summary>
        /// The optional cache goes to BaseService, which provides the Cache and GetFromCache
        /// members used by GetOrders and DeleteOrderAsync.
        /// </summary>
        public OrderService(
            IGenericRepository genericRepository,
            ISettingsService settingsService,
            IUserSettingsDataService userSettingsDataService,
            IBlobCache cache = null) : base(cache)
        {
            _settingsService = settingsService;
            _genericRepository = genericRepository;
            _userSettingsDataService = userSettingsDataService;
        }

        #region public functions

        /// <summary>
        /// Never throws: each error is written to the console and turned into an UnpairResponse.
        /// </summary>
        public async Task<UnpairResponse> Unpair(Guid orderId)
        {
            try
            {
                var url = new UriBuilder(ApiConstants.BaseApiUrl);
                url.Path = "/SyvoRio/api/payments/unpair";

                return await _genericRepository.PostAsync<object, UnpairResponse>(url.ToString(), new { orderId = orderId.ToString() }, _settingsService.SessionIdSetting);
            }
            catch (HttpRequestExceptionEx ex)
            {
                System.Console.WriteLine(ex.Message);
                System.Console.WriteLine(ex.StackTrace);

                // An HTTP 408 RequestTimeout is reported as IsSuccessful = true; every other HTTP
                // code, and any other exception, gives false.
                if (ex.HttpCode == HttpStatusCode.RequestTimeout)
                {
                    return new UnpairResponse { IsSuccessful = true };
                }
                else
                    return new UnpairResponse { IsSuccessful = false };
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                System.Console.WriteLine(ex.StackTrace);

                return new UnpairResponse { IsSuccessful = false };
            }
        }

        public async Task<OrderPairingDetail> GetOrderPairing(Guid orderId)
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = $"/SyvoRio/api/account/orders/{ orderId }/pairing";

            return await _genericRepository.GetAsync<OrderPairingDetail>(url.ToString(), _settingsService.SessionIdSetting);
        }

        /// <summary>
        /// Sends the amount as a string alongside the order id. It uses the same tip path as
        /// SetOrderTip, which posts the full request object and returns the server's string reply.
        /// </summary>
        public async Task ChangeTipAmount(Guid orderId, int amount)
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = $"/SyvoRio/api/account/orders/{ orderId.ToString() }/pairing/tip";

            await _genericRepository.PostAsync<object>(url.ToString(), new { orderId = orderId.ToString(), amount = amount.ToString() }, _settingsService.SessionIdSetting);
        }

        public async Task<string> SetOrderTip(UpdateAutoTipRequest updateAutoTipRequest)
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = $"/SyvoRio/api/account/orders/{ updateAutoTipRequest.OrderId.ToString() }/pairing/tip";

            return await _genericRepository.PostAsync<UpdateAutoTipRequest, string>(url.ToString(), updateAutoTipRequest, _settingsService.SessionIdSetting);
        }

        public async Task<bool> CallDriver(Guid orderId)
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = $"/SyvoRio/api/account/orders/{ orderId.ToString() }/calldriver";

            return await _genericRepository.GetAsync<bool>(url.ToString(), _settingsService.SessionIdSetting);
        }

        public async Task<bool> CancelOrder(Guid orderId)
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = $"/SyvoRio/api/account/orders/{ orderId.ToString() }/cancel";

            // True only when the reply string is exactly "OK". Any other body, including null,
            // gives false.
            return (await _genericRepository.PostAsync<object, string>(url.ToString(), new { orderId }, _settingsService.SessionIdSetting)) == "OK" ? true : false;
        }

        public async Task<OrderStatusDetail> CreateOrder(CreateOrderRequest orderRequest)
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = "/SyvoRio/api/account/orders";

            return await _genericRepository.PostAsync<CreateOrderRequest, OrderStatusDetail>(url.ToString(), orderRequest, _settingsService.SessionIdSetting);
        }

        /// <summary>
        /// The order and its status come back together in one Tuple, as deserialized by the
        /// repository.
        /// </summary>
        public async Task<Tuple<Order, OrderStatusDetail>> GetActiveOrder()
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = "/SyvoRio/api/account/orders/active";

            return await _genericRepository.GetAsync<Tuple<Order, OrderStatusDetail>>(url.ToString(), _settingsService.SessionIdSetting);
        }

        public async Task<List<OrderStatusDetail>> GetActiveOrderStatus()
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = "/SyvoRio/api/account/orders/status/active";

            return await _genericRepository.GetAsync<List<OrderStatusDetail>>(url.ToString(), _settingsService.SessionIdSetting);
        }

        public async Task<Order> GetOrder(Guid orderId)
        {
            // An empty Guid returns null without any request.
            if (orderId == Guid.Empty)
                return null;

            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = $"/SyvoRio/api/account/orders/{orderId}";

            return await _genericRepository.GetAsync<Order>(url.ToString(), _settingsService.SessionIdSetting);
        }

        /// <summary>
        /// Pages are cut from the full history, sorted newest first. For example, pageIndex 2 with
        /// pageSize 10 skips 20 orders and returns the 21st to 30th.
        /// </summary>
        public async Task<List<Order>> GetOrders(int pageIndex, int pageSize)
        {

            var cachedOrders = await GetFromCache<List<Order>>("OrderHistory");
            // An empty cached list counts as a miss and triggers a fresh download.
            if (cachedOrders != null && cachedOrders.Count > 0)
            {
                return cachedOrders.OrderByDescending((o) => o.CreatedDate).Skip(pageIndex * pageSize).Take(pageSize).ToList();
            }


            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = "/SyvoRio/api/account/orders";

            var result = await _genericRepository.GetAsync<List<Order>>(url.ToString(), _settingsService.SessionIdSetting);

            // The whole unpaged list is cached for five minutes, so later pages within that window
            // are served without a request.
            Cache.InsertObject<List<Order>>("OrderHistory", result, DateTimeOffset.Now.AddMinutes(5));

            if (result != null)
            {
                return result.OrderByDescending((o) => o.CreatedDate).Skip(pageIndex * pageSize).Take(pageSize).ToList();
            }

            // Reached only when the server returned no list.
            return null;
        }

        /// <summary>
        /// An empty Guid returns null without any request.
        /// </summary>
        public async Task<OrderStatusDetail> GetOrderStatus(Guid orderId)
        {
            if (orderId == Guid.Empty)
                return null;

            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = $"/SyvoRio/api/account/orders/{orderId}/status";

            return await _genericRepository.GetAsync<OrderStatusDetail>(url.ToString(), _settingsService.SessionIdSetting);
        }

        public async Task<OrderValidationResult> ValidateOrder(CreateOrderRequest orderRequest, bool forError = true)
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            // The bool is formatted into the path as "True" or "False".
            url.Path = $"/SyvoRio/api/account/orders/validate/{forError}";

            return await _genericRepository.PostAsync<CreateOrderRequest, OrderValidationResult>(url.ToString(), orderRequest, _settingsService.SessionIdSetting);
        }

        public async Task DeleteOrderAsync(Guid orderId)
        {
            // The cache is invalidated before the delete request is sent, so the next GetOrders
            // downloads fresh data even if the delete fails.
            Cache.InvalidateObject<List<Order>>("OrderHistory");

            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = $"/SyvoRio/api/account/orders/{orderId}";

            await _genericRepository.DeleteAsync(url.ToString(), _settingsService.SessionIdSetting);
        }

        #endregion

        #region helper functions

        public async Task SendCOFConfirmation(Guid orderId)
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = $"/SyvoRio/api/account/orders/{orderId.ToString()}/sendcofconfirmation";

            await _genericRepository.PostAsync<object>(url.ToString(), new { orderId }, _settingsService.SessionIdSetting);
        } 

        /// <summary>
        /// Cancels active orders that have no IBSOrderId and whose pickup time is more than 12
        /// hours in the past. Returns false if anything throws and true otherwise, including when
        /// there is nothing to cancel. Orders are cancelled one at a time, so an exception partway
        /// through leaves the earlier ones already cancelled.
        /// </summary>
        public async Task<bool> CleanUpOldOrders()
        {
            try
            {
                var result = await GetActiveOrderStatus();
                // A null list throws here and is reported as false by the catch.
                if (result.Any())
                {
                    // Example at 14:00 UTC: a pickup at 01:00 the same day is 13 hours old and is
                    // selected; one at 03:00 is 11 hours old and is kept.
                    var itemsToDelete = result
                        .Where((o) =>
                            !o.IBSOrderId.HasValue &&
                            o.PickupDate < DateTime.UtcNow.AddHours(-12));

                    foreach (var itemToDelete in itemsToDelete)
                    {
                        await CancelOrder(itemToDelete.OrderId);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
