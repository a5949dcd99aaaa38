using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlFilePath("Views/EditCreditCardView.xaml")]
    public partial class EditCreditCardView : ContentPage
    {
    }
}
