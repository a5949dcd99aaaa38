/*
 * Code-behind for a content page whose layout is loaded from its compiled XAML by
 * InitializeComponent in the constructor.
 */
using System.Reactive.Disposables;
using BeltaFen.Core.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoInternetView : ContentPage
    {
        public NoInternetView()
        {
            InitializeComponent();
            if (!DesignMode.IsDesignModeEnabled)
            {
            }
        }
    }
}
