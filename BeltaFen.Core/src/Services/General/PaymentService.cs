/*
 * Implements IPaymentService with nothing beyond an empty constructor.
 */
using BeltaFen.Core.Contracts.Services.General;
namespace BeltaFen.Core.Services.General {
    public class PaymentService : IPaymentService
    {
       public PaymentService() {
       }
    }
}
