/*
 * Code-behind for a full ContentPage whose constructor only loads its content declared in XAML.
 */
namespace BeltaFen.Core.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class ComingSoonView : ContentPage
    {
        public ComingSoonView()
        {
            this.InitializeComponent();
        }
    }
}
