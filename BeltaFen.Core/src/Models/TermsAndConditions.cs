/*
 * Terms text with a flag telling whether it was updated.
 */
namespace BeltaFen.Core.Models
{
    public class TermsAndConditions
    {
        public string Content { get; set; }

        public bool Updated { get; set; }
    }
}
