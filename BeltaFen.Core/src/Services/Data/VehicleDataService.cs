/*
 * Calls the vehicle endpoints under the base API URL: sending a message to a driver, listing
 * vehicle types and finding available vehicles around a point. Vehicle types are cached for five
 * minutes under "VehicleTypes". GetVehicleTypes blocks on the async version, and
 * GetAccessibleVehicles filters GetVehicleTypes' result, so both read through that cache. Each
 * request carries the session id from ISettingsService.
 */
using System.Threading.Tasks;
using Akavache;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.Models;


namespace BeltaFen.Core.Services.Data
{
    public class VehicleDataService : BaseService, IVehicleDataService
    {
        private const string BaseUrl = ApiConstants.BaseApiUrl;

        private readonly IGenericRepository _genericRepository;
        private readonly ISettingsService _settingsService;

        public VehicleDataService(IGenericRepository genericRepository, ISettingsService settingsService, IBlobCache cache = null) : base(cache)
        {
            _settingsService = settingsService;
            _genericRepository = genericRepository;
        }

        public async Task<string> SendMessageToDriver(string message, string vehicleNumber, Guid orderId)
        {
            // The vehicle number appears both in the path and in the request body.
            var urlBuilder = new UriBuilder(BaseUrl)
            {
                Path = $"/SyvoRio/api/vehicle/{vehicleNumber}/message"
            };

            var request = new SendMessageToDriverRequest
            {
                Message = message,
                OrderId = orderId,
                VehicleNumber = vehicleNumber
            };

            // Returns the server's string response as is.
            return await _genericRepository.PostAsync<SendMessageToDriverRequest, string>(urlBuilder.ToString(), request, _settingsService.SessionIdSetting);
        }

        public List<VehicleType> GetVehicleTypes()
        {
            // Blocks the caller until the async fetch completes. Running on the thread pool means
            // the continuations do not need the blocked calling thread.
            var taskResult = Task.Run(GetVehicleTypesAsync);
            taskResult.Wait();
            return taskResult.Result;
        }

        public async Task<List<VehicleType>> GetVehicleTypesAsync()
        {
            // Returns cached vesions if available
            var result = await GetFromCache<List<VehicleType>>("VehicleTypes");
            // A cached list is returned without any network call until its five-minute expiry.
            if (result != null)
                return result;

            var urlBuilder = new UriBuilder(BaseUrl)
            {
                Path = "/SyvoRio/api/admin/vehicletypes"
            };

            var vehicleTypes = await _genericRepository.GetAsync<List<VehicleType>>(urlBuilder.ToString(), _settingsService.SessionIdSetting);
            Cache.InsertObject("VehicleTypes", vehicleTypes, DateTimeOffset.Now.AddMinutes(5));

            return vehicleTypes;
        }

        /// <summary>
        /// By default vehicleType is 0, searchRadius is 20000 and both tag lists are null. Callers
        /// may also pass null for vehicleType. FleetIds is always sent as null.
        /// </summary>
        public async Task<List<AvailableVehicle>> GetAvailableVehiclesForLocation(double lat, double lng, int? vehicleType = 0, List<string> driverTags = null, List<string> vehicleTags = null, int searchRadius = 20000)
        {
            var urlBuilder = new UriBuilder(BaseUrl)
            {
                Path = "/SyvoRio/api/vehicles"
            };

            try
            {
                var request = new AvailableVehicleRequest
                {
                    FleetIds = null,
                    VehicleTypeId = vehicleType,
                    Latitude = lat,
                    Longitude = lng,
                    SearchRadius = searchRadius,
                    DriverTages = driverTags,
                    VehicleTags = vehicleTags
                };

                return await _genericRepository.PostAsync<AvailableVehicleRequest, List<AvailableVehicle>>(urlBuilder.ToString(), request, _settingsService.SessionIdSetting);
            }
            catch (ResponseStatusException exception)
            {
                // Only these two exception types are caught and turned into a null result. Any
                // other exception from the request reaches the caller.
                System.Console.WriteLine(exception.Message);
                return null;
            }
            catch (HttpRequestExceptionEx exception)
            {
                System.Console.WriteLine(exception.Message);
                return null;
            }
        }

        /// <summary>
        /// Keeps the vehicle types whose IsWheelchairAccessible is true, in their original order.
        /// It goes through the blocking GetVehicleTypes call and so can be served from the cache.
        /// </summary>
        public List<VehicleType> GetAccessibleVehicles()
        {
            return GetVehicleTypes().Where(v => v.IsWheelchairAccessible).ToList();
        }
    }
}
