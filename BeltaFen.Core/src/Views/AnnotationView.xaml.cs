/*
 * Code-behind for a reusable ContentView whose constructor only loads its layout declared in XAML.
 */
namespace BeltaFen.Core.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class AnnotationView : ContentView
    {
        public AnnotationView()
        {
            this.InitializeComponent();
        }
    }
}
