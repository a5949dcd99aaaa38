/*
 * Code-behind for a reusable content view that only loads its XAML-defined layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Templates
{
    public partial class CreditCardTemplate : ContentView
    {
        public CreditCardTemplate()
        {
            InitializeComponent();
        }
    }
}
