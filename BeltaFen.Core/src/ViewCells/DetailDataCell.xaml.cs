/*
 * A list-view cell whose visual layout is declared in XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailDataCell : ViewCell
    {
        public DetailDataCell()
        {
            // Builds the XAML-declared views, so named elements are null until this runs.
            InitializeComponent();
        }
    }
}
