/*
 * Declares IDistanceService, an interface with no members.
 */
namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IDistanceService
    {
    }
}
