/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditAddressView : ContentPage
    {
        public EditAddressView()
        {
            // Builds the XAML-defined controls, so it must run before they are used.
            InitializeComponent();
        }
    }
}
