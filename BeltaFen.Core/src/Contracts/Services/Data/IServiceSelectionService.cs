/*
 * Provides the list of selectable services through one asynchronous call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Contracts.Services.Data
{
    public interface IServiceSelectionService
    {
        Task<List<Service>> GetServices();
    }
}
