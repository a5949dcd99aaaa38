/*
 * Exposes a settable IsValid flag for objects that can be validated.
 */
namespace BeltaFen.Core.Validations
{
    public interface IValidity
    {
        bool IsValid { get; set; }
    }
}
