/*
 * Page that hides its navigation bar when running and flips a tapped promotion's IsExpanded flag
 * on each tap.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Views
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class PromosView : Xamarin.Forms.ContentPage
	{
		public PromosView()
		{
			InitializeComponent();

			// In the designer previewer the constructor stops here, so the bar stays visible.
			if (DesignMode.IsDesignModeEnabled)
				return;

			NavigationPage.SetHasNavigationBar(this, false);
		}

		public void Promo_Tapped(object sender, ItemTappedEventArgs e) {
			var promo = e.Item as Promotion;

			promo.IsExpanded = !promo.IsExpanded;
		}
	}
}
