/*
 * Reusable Xamarin.Forms view whose layout comes from build-time-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuItemTemplate : ContentView
    {
        public MenuItemTemplate()
        {
            // Builds the XAML-declared children; must run before using them.
            InitializeComponent();
        }
    }
}
