using BeltaFen.Core;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Start.Platform;
using Xamarin.Forms;

namespace BeltaFen.Start
{
	public static class Head
	{
		/// <summary>
		/// What the Android head does before the app runs: the Forms platform, then the platform
		/// services the shared code asks DependencyService for, then the app itself.
		/// </summary>
		public static App Start()
		{
			FormsHost.Host.Init();
			DependencyService.Register<IDeviceInfo, DeviceModelInfo>();
			return new App();
		}
	}
}
