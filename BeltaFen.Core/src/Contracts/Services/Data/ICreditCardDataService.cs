/*
 * Declares the operations on cards on file: listing, adding, deleting, choosing the default, and
 * changing a card's label or zip code.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    /// <summary>
    /// The signed-in account's cards on file.
    /// </summary>
    public interface ICreditCardDataService
    {
        Task<List<CreditCard>> GetCreditCards();
        Task AddCreditCard(AddCreditCard creditCard);
        /// <summary>
        /// Returns a bool; CreditCardDataService turns any failure into false.
        /// </summary>
        Task<bool> DeleteCreditCard(Guid creditCardId);
        Task SetAsDefaultCreditCard(Guid creditCardId);
        Task UpdateCreditCardLabel(Guid creditCardId, string label);
        Task UpdateCreditCardZipCode(Guid creditCardId, string zipCode);
    }
}
