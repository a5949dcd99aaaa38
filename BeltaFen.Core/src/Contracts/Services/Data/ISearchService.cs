/*
 * Declares an address search: Search returns nothing and takes a PlacesRetrievedEventHandler
 * callback and a cancellation token, while UpdatedFindLocationResults publishes address
 * collections.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using Xamarin.Essentials;
using BeltaFen.Core.Models;
using BeltaFen.Core.Services.Data;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface ISearchService
    {
        void Search(string searchPhrase, Location location, PlacesRetrievedEventHandler placesRetrievedEventHandler, CancellationToken ct);
        event EventHandler<ObservableCollection<Address>> UpdatedFindLocationResults;
    }
}
