/*
 * Builds a XAML-defined page and, outside the designer, hides its navigation bar.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PrivacyPolicyView : ContentPage
	{
		public PrivacyPolicyView()
		{
			InitializeComponent();
			// In the designer previewer, the constructor stops after loading XAML, leaving the bar
			// untouched.
			if (DesignMode.IsDesignModeEnabled) {
				return;
			}
			NavigationPage.SetHasNavigationBar (this, false);
		}
	}
}
