/*
 * Page code-behind that loads its XAML and, outside the designer, hides the navigation bar.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpView : ContentPage
    {
        public HelpView()
        {
            InitializeComponent();

            // In the designer preview, the constructor stops after loading the layout.
            if (DesignMode.IsDesignModeEnabled)
            {
                return;
            }

            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
