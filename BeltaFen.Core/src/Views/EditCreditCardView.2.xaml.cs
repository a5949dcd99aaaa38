using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    public partial class EditCreditCardView : ContentPage
    {
    }
}
