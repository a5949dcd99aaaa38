/*
 * Decides whether the terms and conditions should be shown, and records the user's answer. The
 * answer is kept in the settings service as the text "Yes" or "No", together with the ETag of the
 * last fetched terms. ShowTermsAndConditions compares the stored ETag before and after a fresh
 * fetch to detect changed terms.
 */
using System;
using System.Threading.Tasks;
using Polly;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
    public class TermsAndConditionsService : ITermsAndConditionsService
    {
        private readonly ISettingsService _settingsService;
        private readonly IGenericRepository _genericRepository;
        private readonly ISystemSettingsDataService _systemSettingsDataService;

        public TermsAndConditionsService(
            IGenericRepository genericRepository,
            ISettingsService settingsService,
            ISystemSettingsDataService systemSettingsDataService)
        {
            _settingsService = settingsService;
            _genericRepository = genericRepository;
            _systemSettingsDataService = systemSettingsDataService;
        }

        /// <summary>
        /// The method contains no await, so it completes synchronously. Elsewhere only the exact
        /// string "Yes" counts as acknowledged.
        /// </summary>
        public async Task AcknowledgeTerms(bool acknowledged)
        {
            if (acknowledged)
            {
                _settingsService.TermsAndConditionsAcknowledgement = "Yes";
            }
            else
            {
                _settingsService.TermsAndConditionsAcknowledgement = "No";
            }
        }

        /// <summary>
        /// Not cached, so every call fetches the terms from the server and stores their ETag.
        /// </summary>
        public async Task<TermsAndConditions> GetTerms()
        {
            var outcallUrl = new UriBuilder(ApiConstants.BaseApiUrl)
            {
                Path = $"/SyvoRio/api/termsandconditions"
            };

            // The stored ETag is overwritten on every fetch, which ShowTermsAndConditions relies
            // on to spot changes.
            var (result, eTag) = await _genericRepository.GetWithETagAsync<TermsAndConditions>(
                outcallUrl.ToString(), _settingsService.SessionIdSetting);
            _settingsService.TermsAndConditionsEtag = eTag;
            return result;
        }

        public async Task<bool> ShowTermsAndConditions()
        {
            // A missing, null or unparseable server setting gives false, so the terms are not
            // shown.
            var show = await _systemSettingsDataService.GetSettingValueAsync<bool>("ShowTermsAndConditions");
            if (!show)
                return false;

            var termsAndConditionsAcknowledged = _settingsService.TermsAndConditionsAcknowledgement;
            // Both values must be read before GetTerms, because it replaces the stored ETag.
            // Reading the ETag afterwards would always compare equal.
            var initialEtag = _settingsService.TermsAndConditionsEtag;

            var termsAndConditions = await GetTerms();
            // When no terms come back, nothing is shown.
            if (termsAndConditions == null)
                return false;

            var newEtag = _settingsService.TermsAndConditionsEtag;

            // Changed terms are shown even if previously acknowledged. For example, a stored "abc"
            // and a server "def" return true.
            if (initialEtag != newEtag)
                return true;

            if (termsAndConditionsAcknowledged == "Yes")
                return false;

            // With the ETag unchanged and no "Yes" recorded, the terms are shown if the server
            // marks them Updated or the current setting is still not "Yes".
            if (termsAndConditions.Updated || _settingsService.TermsAndConditionsAcknowledgement != "Yes")
            {
                return true;
            }

            return false;
        }
    }
}
