// Stand-in for Plugin.Connectivity: the phone's network state, read from the Xamarin.Essentials
// stand-in so that both follow the one state a driver or a test sets with
// Xamarin.Essentials.Connectivity.SetNetworkAccess. A host is reachable when the phone has internet
// and, with BELTAFEN_SERVER set, that server answers (every web request of the app goes there).
using System;
using System.Net.Sockets;
using System.Threading.Tasks;
using Plugin.Connectivity.Abstractions;
using Essentials = Xamarin.Essentials;

namespace Plugin.Connectivity.Abstractions
{
	public class ConnectivityChangedEventArgs : EventArgs
	{
		public bool IsConnected { get; set; }
	}

	public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);

	public interface IConnectivity
	{
		bool IsConnected { get; }

		Task<bool> IsReachable(string host, int msTimeout = 5000);

		event ConnectivityChangedEventHandler ConnectivityChanged;
	}
}

namespace Plugin.Connectivity
{
	public static class CrossConnectivity
	{
		static readonly Lazy<IConnectivity> _current = new Lazy<IConnectivity>(() => new PhoneConnectivity());

		public static IConnectivity Current => _current.Value;
	}

	class PhoneConnectivity : IConnectivity
	{
		public PhoneConnectivity()
		{
			Essentials.Connectivity.ConnectivityChanged += (sender, e) =>
				ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = e.NetworkAccess == Essentials.NetworkAccess.Internet });
		}

		public bool IsConnected => Essentials.Connectivity.NetworkAccess == Essentials.NetworkAccess.Internet;

		public event ConnectivityChangedEventHandler ConnectivityChanged;

		public async Task<bool> IsReachable(string host, int msTimeout = 5000)
		{
			if (string.IsNullOrWhiteSpace(host))
				throw new ArgumentNullException(nameof(host));
			if (!IsConnected)
				return false;
			var server = Environment.GetEnvironmentVariable("BELTAFEN_SERVER");
			if (string.IsNullOrWhiteSpace(server))
				return true;
			var uri = new Uri(server);
			using (var client = new TcpClient())
			{
				try
				{
					var connect = client.ConnectAsync(uri.Host, uri.Port);
					return await Task.WhenAny(connect, Task.Delay(msTimeout)).ConfigureAwait(false) == connect && client.Connected;
				}
				catch (SocketException)
				{
					return false;
				}
			}
		}
	}
}
