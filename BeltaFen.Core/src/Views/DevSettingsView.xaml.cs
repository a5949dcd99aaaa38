/*
 * Xamarin.Forms page code-behind; the constructor's InitializeComponent call builds the page from
 * its paired XAML markup.
 */
using BeltaFen.Core.Utility;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace BeltaFen.Core.Views
{
    public partial class DevSettingsView : ContentPage
    {
        public DevSettingsView()
        {
            InitializeComponent();
        }
    }
}
