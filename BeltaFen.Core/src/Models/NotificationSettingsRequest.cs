/*
 * Pairs an account id with a NotificationSettings object.
 */
using System;

namespace BeltaFen.Core.Models
{
    public class NotificationSettingsRequest
    {
        public Guid AccountId { get; set; }

        public NotificationSettings NotificationSettings { get; set; }
    }
}
