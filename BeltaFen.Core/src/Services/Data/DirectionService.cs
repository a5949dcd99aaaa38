using System;
using System.Globalization;
using System.Threading.Tasks;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
    /// <summary>
    /// Distance, duration and price of a trip from the booking API's directions endpoint, never
    /// cached.
    /// </summary>
    public class DirectionService : IDirectionService
    {
        private readonly IGenericRepository _genericRepository;
        private readonly ISettingsService _settingsService;

        public DirectionService(IGenericRepository genericRepository, ISettingsService settingsService)
        {
            _genericRepository = genericRepository;
            _settingsService = settingsService;
        }

        /// <summary>
        /// The query carries the coordinates, the vehicle type and the date (empty when null);
        /// vehicleTypeSurcharge is not part of it.
        /// </summary>
        public async Task<DirectionInfo> GetDirectionInfo(double originLatitude, double originLongitude, double destinationLatitude, double destinationLongitude, int vehicleTypeId, DateTime? date = null, double? vehicleTypeSurcharge = null)
        {
            var ub = new UriBuilder(ApiConstants.BaseApiUrl)
            {
                Path = ApiConstants.GetDirectionEndPoint,
                Query = string.Format(CultureInfo.InvariantCulture, "originLat={0}&originLng={1}&destLat={2}&destLng={3}&vehicleTypeId={4}&date={5:yyyy-MM-ddTHH:mm:ss}",
                    originLatitude, originLongitude, destinationLatitude, destinationLongitude, vehicleTypeId, date)
            };

            return await _genericRepository.GetAsync<DirectionInfo>(ub.ToString(), _settingsService.SessionIdSetting);
        }
    }
}
