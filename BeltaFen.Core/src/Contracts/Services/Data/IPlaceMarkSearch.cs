/*
 * Declares a place search that reports results through events: PlacesRetrieved carries a
 * collection of addresses and PlaceDetailsRetrieved carries a single Address, while
 * SearchForPlaces itself returns no result.
 */
using System.Threading;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IPlaceMarkSearch
    {
        event Core.Services.Data.PlacesRetrievedEventHandler PlacesRetrieved;

        event Core.Services.Data.PlaceDetailsRetrievedEventHandler PlaceDetailsRetrieved;

        Task SearchForPlaces(string text, CancellationToken ct);

        Task<Address> GetAddressDetails(Address address);

        LocationBias Bias { get; set; }

        int MinimumSearchText { get; set; }

    }
}
