/*
 * Code-behind for a Xamarin.Forms list cell whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwitchDataCell : ViewCell
    {
        public SwitchDataCell()
        {
            // Builds the XAML-defined child views; they don't exist before this call.
            InitializeComponent();
        }
    }
}
