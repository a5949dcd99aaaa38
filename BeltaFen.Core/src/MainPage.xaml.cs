/*
 * Code-behind for a XAML content page that only loads its markup.
 */
using Xamarin.Forms;

namespace BeltaFen.Core
{ 
    public partial class MainPage : ContentPage
    { 
        public MainPage()
        { 
            InitializeComponent();
        }
    }
}
