/*
 * Code-behind for a compiled XAML page that shows the navigation bar when not in the designer.
 */
using BeltaFen.Core.Services;

using BeltaFen.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class AirportInfoView : ContentPage {
		public AirportInfoView () {
			InitializeComponent ();
			if (DesignMode.IsDesignModeEnabled) return;
			NavigationPage.SetHasNavigationBar (this, true);
			// This throws unless the app's main page is a MasterDetailPage, because the as-cast
			// then yields null before .Detail is read.
			var detailPage = (Application.Current.MainPage as MasterDetailPage).Detail;
		}
	}
}
