using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core
{
    public partial class App : Application
    {
        /// <summary>
        /// True while the app is in the background, between OnSleep and OnResume.
        /// </summary>
        public static bool inBackground;

        /// <summary>
        /// The platform registers its DependencyService implementations before creating the app:
        /// building the container looks up IDirectionDataService.
        /// </summary>
        public App()
        {
            // The resources in App.xaml must be loaded before any page is created.
            InitializeComponent();

            AppContainer.RegisterDependencies();
            _ = AppContainer.Resolve<INavigationService>().InitializeAsync();
        }

        protected override void OnSleep()
        {
            inBackground = true;
            AppContainer.Resolve<IFirebaseAnalyticsService>().SendAppStateEvent("Background");
        }

        protected override void OnResume()
        {
            inBackground = false;
            AppContainer.Resolve<IFirebaseAnalyticsService>().SendAppStateEvent("Foreground");
        }
    }
}
