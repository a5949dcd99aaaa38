using System;
using System.Threading;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.General
{
    /// <summary>
    /// The caller passes the whole CancellationTokenSource, not just its token.
    /// </summary>
    public interface IFindLocations
    {
        /// <summary>
        /// Start looking for the location.
        /// </summary>
        /// <remarks>
        /// The response is asynchronous
        /// </remarks>
        void FindAddress(string addressString, double lat, double lng, int range, AddressSearchType addressSearchType, CancellationTokenSource ct);

        /// <summary>
        /// FindAddress returns void, so results reach callers only through this event.
        /// </summary>
        event EventHandler<AddressSearchEventArgs> UpdatedResults;
    }
}
