/*
 * Reports whether an account was registered.
 */
namespace BeltaFen.Core.Models
{
    public class RegisterResponse
    {
        public bool IsRegistered { get; set; }
    }
}
