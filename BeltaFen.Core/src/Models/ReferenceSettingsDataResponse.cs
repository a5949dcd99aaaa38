/*
 * Holds lists of vehicle types, payment types and companies, each made of SystemSetting entries.
 */
using System.Collections.Generic;

namespace BeltaFen.Core.Models
{
    public class ReferenceSettingsDataResponse
    {
        public List<SystemSetting> VehiclesList { get; set; }

        public List<SystemSetting> PaymentsList { get; set; }

        public List<SystemSetting> CompaniesList { get; set; }
    }
}
