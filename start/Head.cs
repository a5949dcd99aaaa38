using BeltaFen.Core;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Services.Data;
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
			DependencyService.Register<IDirectionDataService, DirectionDataService>();
			DependencyService.Register<IAnalyticsManager, AnalyticsManager>();
			DependencyService.Register<IEventTracker, EventTracker>();
			DependencyService.Register<INotificationManager, NotificationManager>();
			DependencyService.Register<ILoadingPageService, LoadingPageService>();
			DependencyService.Register<INoInternetPageService, NoInternetPageService>();
			DependencyService.Register<ITutorialPageService, TutorialPageService>();
			DependencyService.Register<ILocalize, Localize>();
			DependencyService.Register<IAppVersionProvider, AppVersionProvider>();
			DependencyService.Register<ICloseApplication, CloseApplication>();
			DependencyService.Register<IKeyboardHelper, KeyboardHelper>();
			DependencyService.Register<IFindLocations, HEREService>();
			PushRegistration.Register();
			return new App();
		}
	}
}
