/*
 * Works out a trip fare estimate, and the Direction.TarifMode system setting decides whether it
 * comes from the direction service, from a GET to the fare endpoint, or from both. The order-based
 * overload first validates the order. It asks for an estimate only when both addresses have valid
 * coordinates, then attaches the validation result. The remote fare needs a trip duration, so the
 * direction service is always called before GetFare.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
    public class FareEstimatorService : IFareEstimatorService
    {
        private readonly IDirectionDataService _directionDataService;
        private readonly ISystemSettingsDataService _systemSettingsDataService;
        private readonly IDirectionService _directionService;
        private readonly IDistanceService _distanceService;
        private readonly IGenericRepository _genericRepository;
        private readonly ISettingsService _settingsService;
        private readonly IOrderService _orderService;
        private readonly IVehicleDataService _vehicleDataService;

        public FareEstimatorService(IGenericRepository genericRepository, ISettingsService settingsService, IDirectionDataService directionDataService, IOrderService orderService, IDistanceService distanceService, ISystemSettingsDataService systemSettingsDataService, IDirectionService directionService, IVehicleDataService vehicleDataService)
        {
            _directionDataService = directionDataService;
            _systemSettingsDataService = systemSettingsDataService;
            _directionService = directionService;
            _distanceService = distanceService;
            _genericRepository = genericRepository;
            _settingsService = settingsService;
            _orderService = orderService;
            _vehicleDataService = vehicleDataService;
        }
        /// <summary>
        /// Sends one GET to the fare endpoint with the session id from settings. tripDuration must
        /// have a value, because .Value throws on null. A null accountNumber is sent as an empty
        /// value. A null pickupDate leaves pickupDateTime empty, because the interpolation writes
        /// null as an empty string.
        /// </summary>
        public async Task<DirectionInfo> GetFare(double originLat, double originLng, double destinationLat, double destinationLng, string pickupPostalCode, string dropoffPostalCode, string accountNumber, string customerNumber, int? tripDuration, int vehicleTypeId, DateTime? pickupDate = null)
        {
            // Create the base uri
            var ub = new UriBuilder(ApiConstants.BaseApiUrl);

            // Add the path since its constant
            ub.Path = "/SyvoRio/api/fare";

            // Add the query string 
            const int serviceType = 0; 
            // Coordinates and the date are written in the invariant culture, whatever the phone's.
            // The date uses a 12-hour clock with an AM/PM marker, for example "3/05/2024 02:30:00 PM".
            ub.Query = FormattableString.Invariant($"format=json&PickupLatitude={originLat}&PickupLongitude={originLng}&DropoffLatitude={destinationLat}&DropoffLongitude={destinationLng}&PickupZipCode={pickupPostalCode}&DropoffZipCode={dropoffPostalCode}&AccountNumber={accountNumber ?? ""}&CustomerNumber={customerNumber}&TripDurationInSeconds={tripDuration.Value}&vehicleType={vehicleTypeId}&serviceType={serviceType}&pickupDateTime={pickupDate:M/dd/yyyy hh:mm:ss tt}");

            // Always use fetch because the fare estimates are volatile and cannot be cached
            return await _genericRepository.GetAsync<DirectionInfo>(ub.ToString(), _settingsService.SessionIdSetting);
        }

        /// <summary>
        /// Ibs_Distance uses only the direction service, with vehicleTypeId as given. Ibs_Zone uses
        /// only the direction service, with the resolved vehicle type and its surcharge. Any other
        /// mode gets a duration and then the remote fare. Both falls back to the surcharged
        /// direction estimate when that fare is 0.
        /// </summary>
        public async Task<DirectionInfo> GetFareEstimate(double originLat, double originLng, double destinationLat, double destinationLng, string pickupPostalCode, string dropoffPostalCode, string accountNumber, string customerNumber, int vehicleTypeId, DateTime? pickupDate = null)
        {
            DirectionInfo directionInfo = null;

            // Any exception below, including a failed lookup or request, turns into a null return
            // instead of propagating.
            try
            {
                var tarifMode = await _systemSettingsDataService.GetSettingValueAsync<TarifMode>("Direction.TarifMode");

                if (tarifMode == TarifMode.Ibs_Distance)
                {
                     directionInfo = await _directionService.GetDirectionInfo(originLat, originLng, destinationLat, destinationLng, vehicleTypeId, pickupDate);
                }
                else if (tarifMode != TarifMode.Ibs_Zone)
                {
                    // With an empty vehicle type list, vehicletype is null and the next line
                    // throws, which the catch turns into null.
                    var vehicletype = await GetDefaultVehicleType(vehicleTypeId);
                    directionInfo = await _directionService.GetDirectionInfo(originLat, originLng, destinationLat, destinationLng, vehicletype.ReferenceDataVehicleId, pickupDate);
                    // pickupDate = pickupDate ?? DateTime.Now also assigns the parameter, so the
                    // fallback call below receives the current time instead of null.
                    directionInfo = await GetFare(originLat, originLng, destinationLat, destinationLng, pickupPostalCode, dropoffPostalCode, accountNumber, customerNumber, directionInfo.TripDurationInSeconds, vehicletype.ReferenceDataVehicleId, pickupDate = pickupDate ?? DateTime.Now);
                }

                // Example: in Both mode a remote Price of 0 is replaced by the direction-service
                // estimate, while a non-zero price is kept.
                if (tarifMode != TarifMode.AppTarifTri && (tarifMode == TarifMode.Ibs_Zone || (tarifMode == TarifMode.Both && (directionInfo != null && directionInfo.Price == 0))))
                {
                    var vehicletype = await GetDefaultVehicleType(vehicleTypeId);
                    directionInfo = await _directionService.GetDirectionInfo(originLat, originLng, destinationLat, destinationLng, vehicletype.ReferenceDataVehicleId, pickupDate, vehicleTypeSurcharge: vehicletype.VehicleTypeSurcharge);
                }

                // No result becomes an empty DirectionInfo, so null from this method means only a
                // caught exception.
                return directionInfo ?? new DirectionInfo();
            }

            catch (Exception)
            {
                return null;
            }
        }

        public async Task<DirectionInfo> GetFareEstimate(CreateOrderRequest order)
        {
            // Validate the pickup address
            var validationResult = await _orderService.ValidateOrder(order, false);

            DirectionInfo estimate=null;
            // We only allow to request if we have valid coordinates
            if (order.PickupAddress.HasValidCoordinate() && order.DropOffAddress.HasValidCoordinate())
            {
                // A missing vehicle type becomes id 0. GetDefaultVehicleType maps it to the first
                // listed type, but Ibs_Distance passes 0 through unchanged.
                estimate = await GetFareEstimate(order.PickupAddress.Latitude, order.PickupAddress.Longitude, order.DropOffAddress.Latitude, order.DropOffAddress.Longitude, order.PickupAddress.ZipCode, order.DropOffAddress.ZipCode, order.Settings.AccountNumber, order.Settings.CustomerNumber,  order.Settings.VehicleTypeId ?? 0, order.PickupDate);
            }

            if (estimate != null)
                estimate.ValidationResult = validationResult;

            // Reached with a null estimate when coordinates are invalid or the inner call failed;
            // the validation result is still returned.
            return estimate ?? new DirectionInfo { ValidationResult = validationResult };
        }

        /// <summary>
        /// Example: a request for 5 against types with ids 1 and 3 returns the id 1 type, the first
        /// in the list. An empty list gives null.
        /// </summary>
        async Task<VehicleType> GetDefaultVehicleType(int? orderVehicleTypeid)
        {
            var list = await _vehicleDataService.GetVehicleTypesAsync();

            var vt = list.FirstOrDefault(v => v.ReferenceDataVehicleId == orderVehicleTypeid);

            if (vt == null && list != null && list.Count() >= 1)
                vt = list[0];

            return vt;
        }
    }
}
