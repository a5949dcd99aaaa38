/*
 * Event data carrying a notification's title and message text.
 */
using System;
namespace BeltaFen.Core.Contracts.Models
{
    public class NotificationEventArgs : EventArgs
    {
        public string Title { get; set; }

        public string Message { get; set; }

    }
}
