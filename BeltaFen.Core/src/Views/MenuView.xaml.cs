using System;
using Xamarin.Essentials;
using BeltaFen.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuView : ContentPage
    {
        public MenuView()
        {
            InitializeComponent();
            // Joins the version and build strings with a hyphen, so version "1.2" and build "45"
            // display as "1.2-45".
            VersionLabel.Text = AppInfo.VersionString + "-" + AppInfo.BuildString;


            #region Messaging Subscribers
            // Skips the subscription when the page is rendered by a XAML designer rather than the
            // running app.
            if (DesignMode.IsDesignModeEnabled)
                return;

            // A "CloseMenu" message from any MenuViewModel hides the menu by clearing IsPresented
            // on the app's main MasterDetailPage.
            MessagingCenter.Subscribe<MenuViewModel>(this, "CloseMenu", (sender) =>
            {
                (Application.Current.MainPage as MasterDetailPage).IsPresented = false;
            });
            #endregion
        }
    }
}
