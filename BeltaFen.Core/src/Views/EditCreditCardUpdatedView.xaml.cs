/*
 * A Xamarin.Forms page that loads its compiled XAML layout, then shows the navigation bar outside
 * the designer.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditCreditCardUpdatedView : ContentPage
    {
        public EditCreditCardUpdatedView()
        {
            InitializeComponent();

            // The XAML previewer stops here, so only the running app sets the bar.
            if (DesignMode.IsDesignModeEnabled) return;

            NavigationPage.SetHasNavigationBar(this, true);
        }
    }
}
