/*
 * Starts a phone call, with or without a given number, and sends an email to recipients with an
 * attachment.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BeltaFen.Core.Contracts.Services.General
{
    public interface IPhoneService
    {

        void MakePhoneCall();
        Task PlacePhoneCall(string number);

        Task SendEmail(string subject, string body, List<string> recipients, string attachement);
    }
}
