/*
 * User-facing message text for a failed connection to the service.
 */
namespace BeltaFen.Core.Constants
{
	public class ErrorMessageConstants
	{
		public const string ConnectionError = "Sorry it looks like there is a problem connecting to our service. Please try again later.";
	}
}
