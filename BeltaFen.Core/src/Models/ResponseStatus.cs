/*
 * Holds an error code as text.
 */
namespace BeltaFen.Core.Models
{
    public class ResponseStatus
    {
        public string ErrorCode { get; set; }
    }
}
