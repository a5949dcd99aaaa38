/*
 * Declares the address operations: reading favourite, history and popular addresses, and saving,
 * updating, deleting and linking them. Popular addresses have both a synchronous and an
 * asynchronous getter, and FindPopularAddressesInRange looks them up around a map Position.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms.Maps;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    /// <summary>
    /// The account's favourite and history addresses and the company's popular ones.
    /// </summary>
    public interface IAddressService
    {
        Task DeleteAddress(Guid addressid);
        Task<List<Address>> GetFavoriteAddresses();
        Task<List<Address>> GetHistoryAddresses();
        List<Address> GetPopularAddresses();
        Task<List<Address>> GetPopularAddressesAsync();
        Task<string> SaveAddress(SaveAddressRequest saveAddressRequest);
        /// <summary>
        /// The address type is passed as a plain string, not as an enumeration.
        /// </summary>
        Task<string> UpdateAccountAddresses(Guid userId, Guid addressId, string addressType);
        Task<string> UpdateAddress(SaveAddressRequest updateAddressRequest);
        Address[] FindPopularAddressesInRange(Position position);
        List<Address> GetAddressesForType(AddressLocationType addressLocationType);
    }
}
