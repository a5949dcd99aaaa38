using BeltaFen.Core.Contracts.Services.Data;

namespace BeltaFen.Core.Services.Data
{
    /// <summary>
    /// IDistanceService has no members.
    /// </summary>
    public class DistanceService : IDistanceService
    {
    }
}
