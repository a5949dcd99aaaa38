using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPage : ContentPage
    {
        public LoadingPage()
        {
            // Needs TaxiHailColour and TaxiHailFontColour in app resources, or loading throws.
            InitializeComponent();

            _ = DesignMode.IsDesignModeEnabled;
        }
    }
}
