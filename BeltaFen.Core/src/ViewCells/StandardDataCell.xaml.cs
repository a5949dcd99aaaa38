using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.ViewCells
{
    public partial class StandardDataCell : ViewCell
    {
        public StandardDataCell()
        {
            // Throws unless FontAwesomeSolid, NormalFont and BeltaFenDarkFontColour resources
            // exist.
            InitializeComponent();
        }
    }
}
