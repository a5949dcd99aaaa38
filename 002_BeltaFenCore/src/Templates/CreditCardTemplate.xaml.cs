using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Templates
{
    [XamlFilePath("Templates/CreditCardTemplate.xaml")]
    public partial class CreditCardTemplate : ContentView
    {
    }
}
