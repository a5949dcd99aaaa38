/*
 * Builds the confirmation page and, when the app's main page is a master-detail page showing a
 * navigation stack, restyles that shared navigation bar.
 */
using BeltaFen.Core.Utility;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ConfirmView : ContentPage
	{
		public ConfirmView()
		{
			InitializeComponent();
			// The colors are set on the shared NavigationPage, so they stay for the other pages in
			// that stack. Any other main-page shape leaves the bar unchanged.
			if (App.Current.MainPage is MasterDetailPage masterPage
                && masterPage.Detail is NavigationPage navigationPage)
			{
				navigationPage.BackgroundColor = Color.White;
				navigationPage.BarTextColor = Color.Black;

				// Only iOS gets a white bar background.
				if (Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.iOS)
					navigationPage.BarBackgroundColor = Color.White;
				else
					navigationPage.BarBackgroundColor = Color.FromHex("#1b335f");
			}
		}
	}
}
