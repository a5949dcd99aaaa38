/*
 * Describes one service entry: identity, display text, a vehicle type id, destination rules and
 * sub vehicle types; SubViewModel stores a System.Type rather than an instance, so nothing is
 * built until a caller uses that type.
 */
using System;
using System.Collections.Generic;
using BeltaFen.Core.Enumerations;
using Xamarin.Forms;

namespace BeltaFen.Core.Models
{
    public class Service
    {
        public Guid Id { get; set; }

        public string DisplayName { get; set; }

        public string Code { get; set; }

        public string Icon { get; set; }

        public string WarningMessage { get; set; }

        public int VehicleTypeId { get; set; }

        public Type SubViewModel { get; set; }

        public bool DestinationRequired { get; set; }

        public AddressLocationType DestinationType { get; set; }

        public IEnumerable<VehicleType> SubVehicleTypes { get; set; }
    }
}
