using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PleaseWaitPage : ContentPage
    {
        public PleaseWaitPage()
        {
            // Loading needs BeltaFenColour and BeltaFenFontColour defined as resources.
            InitializeComponent();
        }
    }
}
