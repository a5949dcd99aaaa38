/*
 * Declares the asynchronous order operations. They create and validate an order from a
 * CreateOrderRequest, read orders and their status, and act on an existing order through its Guid
 * id, such as cancelling, deleting, unpairing or changing the tip.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IOrderService
    {
        Task<OrderStatusDetail> CreateOrder(CreateOrderRequest orderRequest);
        /// <summary>
        /// Item1 is the active order and Item2 is its status detail.
        /// </summary>
        Task<Tuple<Order, OrderStatusDetail>> GetActiveOrder();
        Task<OrderStatusDetail> GetOrderStatus(Guid orderId);
        Task<List<OrderStatusDetail>> GetActiveOrderStatus();
        Task<Order> GetOrder(Guid orderId);
        Task<List<Order>> GetOrders(int pageIndex, int pageSize);
        Task<bool> CancelOrder(Guid orderId);
        Task<OrderValidationResult> ValidateOrder(CreateOrderRequest orderRequest, bool forError = true);
        Task<string> SetOrderTip(UpdateAutoTipRequest updateAutoTipRequest);
        Task DeleteOrderAsync(Guid orderId);
        Task<UnpairResponse> Unpair(Guid orderId);
        Task ChangeTipAmount(Guid orderId, int amount);
        Task SendCOFConfirmation(Guid orderId);
        Task<OrderPairingDetail> GetOrderPairing(Guid orderId);
        Task<bool> CleanUpOldOrders();
    }
}
