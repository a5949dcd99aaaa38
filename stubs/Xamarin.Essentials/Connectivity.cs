// Stand-in for Xamarin.Essentials Connectivity: the phone's network state. It starts with internet
// access; a driver or a test changes it with SetNetworkAccess, which raises ConnectivityChanged on
// the calling thread (Plugin.Connectivity's stand-in follows the same state).
using System;
using System.Collections.Generic;

namespace Xamarin.Essentials
{
	public enum NetworkAccess
	{
		None,
		Internet
	}

	public enum ConnectionProfile
	{
		WiFi
	}

	public class ConnectivityChangedEventArgs : EventArgs
	{
		public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> connectionProfiles)
		{
			NetworkAccess = access;
			ConnectionProfiles = connectionProfiles;
		}

		public NetworkAccess NetworkAccess { get; }

		public IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
	}

	public static class Connectivity
	{
		static readonly object _lock = new object();
		static NetworkAccess _access = NetworkAccess.Internet;

		public static NetworkAccess NetworkAccess
		{
			get { lock (_lock) return _access; }
		}

		public static IEnumerable<ConnectionProfile> ConnectionProfiles => ProfilesFor(NetworkAccess);

		public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

		/// <summary>Sets the phone's network state; a change raises ConnectivityChanged.</summary>
		public static void SetNetworkAccess(NetworkAccess access)
		{
			lock (_lock)
			{
				if (_access == access)
					return;
				_access = access;
			}
			Console.WriteLine($"[network] {access}");
			ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(access, ProfilesFor(access)));
		}

		static IEnumerable<ConnectionProfile> ProfilesFor(NetworkAccess access) =>
			access == NetworkAccess.Internet ? new[] { ConnectionProfile.WiFi } : new ConnectionProfile[0];
	}
}
