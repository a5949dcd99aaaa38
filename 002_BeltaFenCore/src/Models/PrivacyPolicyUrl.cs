namespace BeltaFen.Core.Models
{
    public class PrivacyPolicyUrl
    {
    }
}
