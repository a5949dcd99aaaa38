using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPage : ContentPage
    {
        public LoadingPage()
        {
            // Needs BeltaFenColour and BeltaFenFontColour in app resources, or loading throws.
            InitializeComponent();

            _ = DesignMode.IsDesignModeEnabled;
        }
    }
}
