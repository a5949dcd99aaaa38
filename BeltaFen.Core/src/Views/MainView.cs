using BeltaFen.Core.Utility;
using BeltaFen.Core.ViewModels;
using Xamarin.Forms;

namespace BeltaFen.Core.Views
{
    /// <summary>
    /// The app's shell once the user is signed in: the menu as Master, and a Detail that the
    /// NavigationService sets and replaces.
    /// </summary>
    public class MainView : MasterDetailPage
    {
        public MainView()
        {
            Master = new MenuView();
            // Forms shows a MasterDetailPage only once it has a Detail; the NavigationService
            // replaces this empty one with the first page it opens.
            Detail = new ContentPage();
            SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
        }

        /// <summary>
        /// The menu shows the MainViewModel's own MenuViewModel, the one its InitializeAsync
        /// initializes.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext is MainViewModel mainViewModel)
            {
                Master.BindingContext = mainViewModel.MenuViewModel;
            }
        }
    }
}
