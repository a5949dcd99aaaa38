using System.Threading.Tasks;
using BeltaFen.Core.Models.Paymant;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface ICMTPaymentService
    {
        /// <summary>
        /// Exchanges the card's details for a card-on-file token; expiry as "MM" and "YY".
        /// </summary>
        Task<TokenizeResponse> TokenizeCard(string cardNumber, string expiryMonth, string expiryYear, string cvv, string zipCode);
    }
}
