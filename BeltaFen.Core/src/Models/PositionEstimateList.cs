/*
 * Declares PositionEstimateList, a class with no members.
 */
namespace BeltaFen.Core.Models
{
    public class PositionEstimateList
    {
    }
}
