/*
 * IsSuccessful starts false and Message starts null; the empty constructor sets nothing.
 */
namespace BeltaFen.Core.Models
{
    public class UnpairResponse
    {
        public UnpairResponse()
        {
        }

        public bool IsSuccessful { get; set; }

        public string Message { get; set; }
    }
}
