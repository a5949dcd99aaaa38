/*
 * Wraps a single ClientPaymentSettings object.
 */
namespace BeltaFen.Core.Models
{
    public class ClientPaymentSettingsResponse
    {
        public ClientPaymentSettings ClientPaymentSettings { get; set; }
    }
}
