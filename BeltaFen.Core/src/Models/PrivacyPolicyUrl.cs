/*
 * Wraps the privacy policy link as a single string.
 */
namespace BeltaFen.Core.Models
{
    public class PrivacyPolicyUrl
    {
        public string Url { get; set; }
    }
}
