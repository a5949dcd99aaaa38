/*
 * Posts card number, expiry, CVV and zip code to the tokenize endpoint under the base API URL and
 * returns the repository's parsed TokenizeResponse. It goes through the same generic repository as
 * the other data services but passes no session id.
 */
using System;
using System.Threading.Tasks;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Models.Paymant;

namespace BeltaFen.Core.Services.Data
{
    /// <summary>
    /// Exchanges card details for a card-on-file token. The tokenizer takes no session.
    /// </summary>
    public class CMTPaymentService : ICMTPaymentService
    {
        private readonly IGenericRepository _genericRepository;

        public CMTPaymentService(IGenericRepository genericRepository)
        {
            _genericRepository = genericRepository;
        }

        /// <summary>
        /// The expiry goes out as one "MMYY" string.
        /// </summary>
        public async Task<TokenizeResponse> TokenizeCard(string cardNumber, string expiryMonth, string expiryYear, string cvv, string zipCode)
        {
            var ub = new UriBuilder(ApiConstants.BaseApiUrl)
            {
                Path = ApiConstants.TokenizeCardEndPoint
            };

            // Month and year are joined exactly as given, with no padding. "05" and "27" give
            // "0527", while "5" and "2027" give "52027", so callers must pass two digits for each.
            var request = new TokenizeRequest
            {
                accountNumber = cardNumber,
                expiryDate = expiryMonth + expiryYear,
                cvv = cvv,
                zipCode = zipCode
            };

            return await _genericRepository.PostAsync<TokenizeRequest, TokenizeResponse>(ub.ToString(), request, "");
        }
    }
}
