namespace BeltaFen.Core.Models
{
    public class AccountPhoneResponse
    {
    }
}
