/*
 * Xamarin.Forms page whose constructor builds its interface from the paired XAML markup.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Views
{
    public partial class ScheduleView : ContentPage
    {
        public ScheduleView()
        {
            // Creates the XAML-declared elements, so later constructor code can use them.
            InitializeComponent();
            DesignMode.IsDesignModeEnabled.ToString();
        }
    }
}
