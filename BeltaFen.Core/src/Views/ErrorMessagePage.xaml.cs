/*
 * Code-behind for a Xamarin.Forms content page whose layout is compiled from XAML at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorMessagePage : ContentPage
    {
        /// <summary>
        /// InitializeComponent builds the controls declared in XAML; without it the page shows
        /// nothing.
        /// </summary>
        public ErrorMessagePage() => InitializeComponent();
    }
}
