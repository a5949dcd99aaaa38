/*
 * Declares ReasonItem, a class with no members.
 */
namespace BeltaFen.Core.Models.Foursquare
{
	public class ReasonItem
	{
	}
}
