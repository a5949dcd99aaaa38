/*
 * Wraps the cross-platform connectivity plugin behind IConnectionService. The plugin's current
 * instance is captured once at construction, and every member reads from it or forwards to it, so
 * connection state and change events all come from that one shared plugin object.
 */
using System;
using System.Threading.Tasks;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Services.General;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;

namespace BeltaFen.Core.Services.General
{
    /// <summary>
    /// The phone's network state from Plugin.Connectivity; reachability is checked against the
    /// booking API's host.
    /// </summary>
    public class ConnectionService : IConnectionService
    {
        private readonly IConnectivity _connectivity;

        public ConnectionService()
        {
            _connectivity = CrossConnectivity.Current;
        }

        public bool IsConnected => _connectivity.IsConnected;

        /// <summary>
        /// Only the host part of ApiConstants.BaseApiUrl is tested, so the scheme and path of that
        /// URL play no part. The Uri constructor throws if the constant is not an absolute URL.
        /// </summary>
        public Task<bool> IsReachable()
        {
            return _connectivity.IsReachable(new Uri(ApiConstants.BaseApiUrl).Host);
        }

        /// <summary>
        /// Handlers are attached straight to the plugin's event, so removing one needs the same
        /// delegate instance that was added.
        /// </summary>
        public event ConnectivityChangedEventHandler ConnectivityChanged
        {
            add { _connectivity.ConnectivityChanged += value; }
            remove { _connectivity.ConnectivityChanged -= value; }
        }
    }
}
