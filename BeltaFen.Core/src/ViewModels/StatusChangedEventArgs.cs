/*
 * EventArgs subclass carrying one ShowOrderStatus flag for status changes.
 */
using System;

namespace BeltaFen.Core.ViewModels
{
    public class StatusChangedEventArgs : EventArgs
    {
        public bool ShowOrderStatus { get; set; }
    }
}
