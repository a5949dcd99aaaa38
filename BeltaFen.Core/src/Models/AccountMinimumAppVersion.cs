/*
 * Holds the minimum app version an account requires, as text.
 */
namespace BeltaFen.Core.Models
{
    public class AccountMinimumAppVersion
    {
        public string MinimumRequiredAppVersion { get; set; }
    }
}
