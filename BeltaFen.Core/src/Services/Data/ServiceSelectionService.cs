/*
 * Builds the list of selectable ride services from the vehicle types supplied by the vehicle data
 * service, and caches the built list for five minutes. Each vehicle type becomes one Service. Its
 * icon name, warning text, follow-up view model and destination rules are chosen by matching the
 * lowercased type name. Sub-types named in a type's comma-separated tags are resolved against the
 * full vehicle type list by reference-data id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Akavache;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
    public class ServiceSelectionService : BaseService, IServiceSelectionService
    {
        private readonly IVehicleDataService _vehicleDataService;

        public ServiceSelectionService(
            IVehicleDataService vehicleDataService, IBlobCache cache = null) : base(cache)
        {
            _vehicleDataService = vehicleDataService;
        }

        public async Task<List<Service>> GetServices()
        {
            // The whole built list is cached under one key, so vehicle type changes show up only
            // after it expires.
            var cachedSelections = await GetFromCache<List<Service>>("Services");
            if (cachedSelections != null)
                return cachedSelections;

            var result = await LoadServiceSelection();

            // Cache the list for 5 minutes
            Cache.InsertObject("Services", result, DateTimeOffset.Now.AddMinutes(5));

            return result;
        }

        /// <summary>
        /// Produces one Service per vehicle type, in the order returned by GetVehicleTypesAsync. An
        /// empty vehicle list gives an empty service list.
        /// </summary>
        private async Task<List<Service>> LoadServiceSelection()
        {
            var services = new List<Service>();
            var vehicleTypes = await _vehicleDataService.GetVehicleTypesAsync();

            vehicleTypes.ForEach(vt =>
            {
                // The name lookups below compare lowercased names, so "Airport" and "AIRPORT" get
                // the same settings. A null VehicleTags gives an empty sub-type list.
                services.Add(new Service
                {
                    DisplayName = $"{vt.Name}",
                    Code = $"{vt.Name.ToLower()}",
                    Icon = $"{GetImageForService(vt.Name)}.png",
                    Id = vt.Id,
                    VehicleTypeId = vt.ReferenceDataVehicleId,
                    WarningMessage = GetWarningMessageForService(vt.Name, vt.VehicleTypeSurcharge),
                    SubViewModel = GetSubViewModelForService(vt.Name),
                    DestinationRequired = GetDestinationRequiredForService(vt.Name),
                    DestinationType = GetDestinationTypeForService(vt.Name),
                    SubVehicleTypes = vt.VehicleTags != null ? GetVehicleSubTypes(vt.VehicleTags.Split(',')) : new List<VehicleType>(),
                });
            });

            return services;
        }

        /// <summary>
        /// Matches each vehicle type by the string form of its ReferenceDataVehicleId. Tags "3,7"
        /// split into "3" and "7", so ids 3 and 7 match. A tag written " 7" would match nothing,
        /// because the parts are not trimmed. Results follow the order of GetVehicleTypes, not the
        /// tag order.
        /// </summary>
        private ICollection<VehicleType> GetVehicleSubTypes(string[] subtypes)
        {
            return _vehicleDataService.GetVehicleTypes().Where(v => subtypes.Contains(v.ReferenceDataVehicleId.ToString())).ToList();
        }

        private string GetImageForService(string name)
        {
            // Removes every character other than ASCII letters, digits, spaces and hyphens, and
            // keeps the case. For example, "Mini-Van (XL)" becomes "Mini-Van XL", and the caller
            // appends ".png".
            Regex rgx = new Regex("[^a-zA-Z0-9 -]");
            return rgx.Replace(name, "");
        }

        private bool GetDestinationRequiredForService(string name)
        {
            // Only delivery and airport services ask the user for a destination.
            switch (name.ToLower())
            {
                case "delivery":
                    return true;
                case "airport":
                    return true;
                default:
                    return false;
            }
        }

        private AddressLocationType GetDestinationTypeForService(string name)
        {
            // Only the airport service gets a specific location type. Every other name maps to
            // Unspecified.
            switch (name.ToLower())
            {
                case "airport":
                    return AddressLocationType.Airport;
                default:
                    return AddressLocationType.Unspecified;
            }
        }

        private Type GetSubViewModelForService(string name)
        {
            // A null result means the service has no extra view model.
            switch (name.ToLower())
            {
                case "airport":
                    return typeof(ViewModels.AirportInfoViewModel);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The surcharge is formatted as currency in the current culture; 2.5 gives "$2.50" under
        /// en-US. A null surcharge fills the {surcharge:C} slot with an empty string.
        /// </summary>
        private string GetWarningMessageForService(string name, double? surcharge)
        {
            switch (name.ToLower())
            {
                case "minivan":
                    return $"A {surcharge:C} service charge will be included in the final amount for requesting a VAN service type.";
                case "wheelchair":
                    return $"There may be a longer than normal wait time for requesting an ACCESSIBLE service type.";
                case "boost":
                    return $"A {surcharge:C} service charge fee will be included in the final amount for requesting a BOOST service type.";
                case "delivery":
                    return $"A {surcharge:C} service charge will be charged for packages that are refused at the destination.";
                default:
                    // Unmatched names get an empty string rather than null.
                    return "";
            }
        }
    }
}
