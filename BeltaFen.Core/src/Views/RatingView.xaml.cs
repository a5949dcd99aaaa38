/*
 * Page whose constructor, outside the designer, sets the bar color of the main master-detail
 * page's navigation detail.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Views
{
    public partial class RatingView : ContentPage
    {
        public RatingView()
        {
            InitializeComponent();
            // In design mode, stop before reading Application.Current's main page.
            if (DesignMode.IsDesignModeEnabled) return;
            (((Application.Current.MainPage as MasterDetailPage)?.Detail as NavigationPage)!).BarBackgroundColor =
                Color.FromHex("#1b335f");
        }
    }
}
