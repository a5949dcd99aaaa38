using BeltaFen.Core.Utility;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BeltaFen.Core.Views 
{
	public partial class AddressListView : ContentPage
	{

		public AddressListView()
		{
			// Standard XAML Intialization Method
			InitializeComponent();

			// Look just incase Xamarins code is being ran during intialisation
			if (DesignMode.IsDesignModeEnabled)
			{
				// The designer has no MasterDetailPage, so the styling below is skipped there.
				return;
			}

			// Get the navidation page
			var nav = (Application.Current.MainPage as MasterDetailPage)?.Detail as NavigationPage;

			// Set the page background and bar text colours
			nav.BackgroundColor = Color.White;
			nav.BarTextColor = Color.Black;
			
			// Look to see if we are running on a iPhone and match it's style.
			if (DeviceInfo.Platform == DevicePlatform.iOS)
			{
				nav.BarBackgroundColor = Color.White;
			}
			else
			{
				nav.BarBackgroundColor = Color.FromHex("#1b335f");
			}
		}

		/// <summary>
		/// Refreshes each time the page is shown, so returning from adding a location reloads the
		/// list. BindingContext is set by the ViewModelLocator and may be null, hence the null
		/// check.
		/// </summary>
		protected override void OnAppearing()
		{
			var vm = BindingContext as ViewModels.AddressListViewModel;
			vm?.OnRefresh();
			base.OnAppearing();
		}

	}
}
