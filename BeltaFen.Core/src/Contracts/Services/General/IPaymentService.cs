/*
 * Declares IPaymentService, an interface with no members.
 */
namespace BeltaFen.Core.Contracts.Services.General
{
    public interface IPaymentService
    {
    }
}
