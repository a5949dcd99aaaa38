/*
 * Wraps the card-on-file endpoints. Each method builds a URL from ApiConstants.BaseApiUrl with its
 * own CreditCardConstants path, then calls IGenericRepository with
 * ISettingsService.SessionIdSetting read at call time. Nothing is cached between calls. Errors
 * from listing, adding and updating reach the caller; only deletion catches them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
    /// <summary>
    /// The signed-in account's cards on file, always fetched fresh, sent with the current session
    /// id.
    /// </summary>
    public class CreditCardDataService : ICreditCardDataService
    {
        private readonly IGenericRepository _genericRepository;
        private readonly ISettingsService _settingsService;

        public CreditCardDataService(IGenericRepository genericRepository, ISettingsService settingsService)
        {
            _genericRepository = genericRepository;
            _settingsService = settingsService;
        }

        public async Task<List<CreditCard>> GetCreditCards()
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            // Setting Path replaces any path in the base URL, so each endpoint constant must hold
            // the full path.
            url.Path = CreditCardConstants.CreditCardEndPoint;

            return await _genericRepository.GetAsync<List<CreditCard>>(url.ToString(), _settingsService.SessionIdSetting);
        }

        public async Task AddCreditCard(AddCreditCard creditCard)
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = CreditCardConstants.CreditCardEndPoint;

            // The response is read as a string and then discarded.
            await _genericRepository.PostAsync<AddCreditCard, string>(url.ToString(), creditCard, _settingsService.SessionIdSetting);
        }

        /// <summary>
        /// Reports failure as false rather than throwing.
        /// </summary>
        public async Task<bool> DeleteCreditCard(Guid creditCardId)
        {
            try
            {
                var url = new UriBuilder(ApiConstants.BaseApiUrl);
                // The id is written into the path template in Guid's default hyphenated form.
                url.Path = string.Format(CreditCardConstants.DeleteCreditCardEndPoint, creditCardId);

                await _genericRepository.DeleteAsync(url.ToString(), _settingsService.SessionIdSetting);

                return true;
            }
            catch (Exception ex)
            {
                // Any exception, from building the URL or from the call, is only written to the
                // console and becomes false, so the caller learns nothing about the cause.
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        public async Task SetAsDefaultCreditCard(Guid creditCardId)
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = CreditCardConstants.UpdateDefaultCreditCardEndPoint;

            // The body is an anonymous object, so its serialized shape follows the property names;
            // renaming CreditCardId changes what is sent.
            await _genericRepository.PostAsync<object, string>(url.ToString(), new { CreditCardId = creditCardId }, _settingsService.SessionIdSetting);
        }

        public async Task UpdateCreditCardLabel(Guid creditCardId, string label)
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = CreditCardConstants.UpdateCreditCardLabelEndPoint;

            await _genericRepository.PostAsync<object, string>(url.ToString(), new { CreditCardId = creditCardId, Label = label }, _settingsService.SessionIdSetting);
        }

        public async Task UpdateCreditCardZipCode(Guid creditCardId, string zipCode)
        {
            var url = new UriBuilder(ApiConstants.BaseApiUrl);
            url.Path = CreditCardConstants.UpdateCreditCardZipCode;

            // Follows the same pattern as the label update, with ZipCode in place of Label.
            await _genericRepository.PostAsync<object, string>(url.ToString(), new { CreditCardId = creditCardId, ZipCode = zipCode }, _settingsService.SessionIdSetting);
        }
    }
}
