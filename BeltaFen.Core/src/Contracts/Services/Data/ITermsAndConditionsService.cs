/*
 * Fetches the terms and conditions, records whether the user acknowledged them, and reports
 * whether they should be shown.
 */
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface ITermsAndConditionsService
    {
        Task<TermsAndConditions> GetTerms();
        Task AcknowledgeTerms(bool acknowledged);
        Task<bool> ShowTermsAndConditions();
    }
}
