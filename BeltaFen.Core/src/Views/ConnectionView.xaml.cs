/*
 * Xamarin.Forms StackLayout code-behind whose constructor loads its child layout from the paired
 * XAML markup.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Views
{
    public partial class ConnectionView : StackLayout
    {
        public ConnectionView()
        {
            InitializeComponent();
        }
    }
}
