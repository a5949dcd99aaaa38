/*
 * Provides three fixed SystemSetting instances, with ids 1, 2 and 3, whose display text comes from
 * PaymentTypeConstants.DisplayValues. The instances are created once and shared, so changing one
 * changes it everywhere. GetList builds a new list on each call, always in that order.
 */
using System.Collections.Generic;
using BeltaFen.Core.Constants;

namespace BeltaFen.Core.Models
{
    /// <summary>
    /// The charge types an order can be paid with; ids as in PaymentTypeConstants.LookUpValues.
    /// </summary>
    public static class ChargeTypes
    {
        public static SystemSetting PaymentInCar { get; } = new SystemSetting { Id = 1, Display = PaymentTypeConstants.DisplayValues["PaymentInCar"] };

        public static SystemSetting Account { get; } = new SystemSetting { Id = 2, Display = PaymentTypeConstants.DisplayValues["ChargeAccount"] };

        public static SystemSetting CardOnFile { get; } = new SystemSetting { Id = 3, Display = PaymentTypeConstants.DisplayValues["CardOnFile"] };

        public static List<SystemSetting> GetList()
        {
            return new List<SystemSetting> { PaymentInCar, Account, CardOnFile };
        }
    }
}
