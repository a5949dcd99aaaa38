/*
 * Schedules notifications for a pickup date and returns an int, accepts received notifications,
 * and exposes a NotificationReceived event.
 */
using System;

namespace BeltaFen.Core.Contracts.Services.General
{
    public interface INotificationManager
    {
        event EventHandler NotificationReceived;
        void Initialize();
        int ScheduleNotification(string title, string message, DateTime pickupDate);
        void ReceiveNotification(string title, string message);
    }
}
