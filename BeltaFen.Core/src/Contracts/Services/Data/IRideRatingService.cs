using System.Collections.Generic;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IRideRatingService
    {
        /// <summary>
        /// Returns rating types, not vehicle types, for the given language.
        /// </summary>
        Task<List<RatingTypesResponse>> GetVehicleTypes(string language);
        Task SaveOrderRatings(OrderRatingRequest orderRatingRequest);
    }
}
