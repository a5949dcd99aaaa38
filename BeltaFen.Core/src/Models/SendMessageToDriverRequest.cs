/*
 * Message text addressed by an order Guid and a vehicle number string.
 */
using System;

namespace BeltaFen.Core.Models
{
    public class SendMessageToDriverRequest
    {
        public string Message { get; set; }

        public Guid OrderId { get; set; }

        public string VehicleNumber { get; set; }
    }
}
