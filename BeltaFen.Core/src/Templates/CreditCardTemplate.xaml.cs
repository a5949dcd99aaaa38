using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Templates
{
    public partial class CreditCardTemplate : ContentView
    {
    }
}
