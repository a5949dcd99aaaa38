/*
 * Callback type that receives an observable collection of retrieved addresses.
 */
using System.Collections.ObjectModel;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
    public delegate void PlacesRetrievedEventHandler(ObservableCollection<Address> result);
}
