/*
 * Code-behind for a XAML content view whose constructor only loads the markup compiled at build
 * time.
 */
using BeltaFen.Core.Contracts.Services.General;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderStatusView : ContentView
    {
        public OrderStatusView()
        {
            InitializeComponent();
        }
    }
}
