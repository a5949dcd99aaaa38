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

        public App()
        {
            // The resources in App.xaml must be loaded before any page is created.
            InitializeComponent();
        }

        protected override void OnSleep()
        {
            inBackground = true;
        }

        protected override void OnResume()
        {
            inBackground = false;
        }
    }
}
