/*
 * Code-behind for a Xamarin.Forms page that loads its XAML layout when constructed.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Views {
    public partial class OrderSummaryView : ContentPage
    {
        public OrderSummaryView()
        {
            InitializeComponent();
			// Stops setup here when the page is rendered by the XAML designer.
			if (DesignMode.IsDesignModeEnabled) { 
				return; 
			} 
        }
    }
}
