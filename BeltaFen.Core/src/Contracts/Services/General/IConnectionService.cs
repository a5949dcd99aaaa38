/*
 * Exposes current connectivity, an asynchronous reachability check and a connectivity-changed
 * event from Plugin.Connectivity.
 */
using Plugin.Connectivity.Abstractions;
using System.Threading.Tasks;

namespace BeltaFen.Core.Contracts.Services.General
{
    public interface IConnectionService
    {
        bool IsConnected { get; }

        Task<bool> IsReachable();

        event ConnectivityChangedEventHandler ConnectivityChanged;
    }
}
