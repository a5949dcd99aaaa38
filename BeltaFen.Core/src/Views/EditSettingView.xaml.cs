/*
 * Page that loads its XAML layout and hides the password section when shown in the designer.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
	public partial class EditSettingView : ContentPage
	{
		public EditSettingView()
		{
			InitializeComponent();

			// PasswordStack is only assigned by InitializeComponent, so this check must come after
			// it.
			if (DesignMode.IsDesignModeEnabled)
			{
				PasswordStack.IsVisible = false;
				return;
			}
		}
	}
}
