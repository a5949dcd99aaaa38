/*
 * Callback type that receives a single Address with retrieved place details.
 */
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Services.Data
{
    public delegate void PlaceDetailsRetrievedEventHandler(Address result);
}
