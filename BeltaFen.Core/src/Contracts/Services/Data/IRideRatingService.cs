using System.Collections.Generic;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IRideRatingService
    {
        /// <summary>
        /// Returns the rating types for the given language.
        /// </summary>
        Task<List<RatingTypesResponse>> GetRatingTypes(string language);
        Task SaveOrderRatings(OrderRatingRequest orderRatingRequest);
    }
}
