using BeltaFen.Core.ViewModels;
using TaxiHailCore.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

using static BeltaFen.Core.Utility.ViewModelLocator;

namespace BeltaFen.Core.Views
{
    public partial class EditSettingView : ContentPage
    {
        /// <summary>
        /// The view model comes from ViewModelLocator.AutoWireViewModel in XAML, not from this
        /// constructor.
        /// </summary>
        public EditSettingView()
        {
            InitializeComponent();
        }
    }
}
