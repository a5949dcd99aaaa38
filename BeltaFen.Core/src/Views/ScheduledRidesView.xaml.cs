/*
 * Code-behind page that builds its XAML layout, then hides the navigation bar at runtime.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BeltaFen.Core.Behaviors;
using BeltaFen.Core.Controls;
using BeltaFen.Core.Utility;


namespace BeltaFen.Core.Views
{
	public partial class ScheduledRidesView : ContentPage
	{
		public ScheduledRidesView()
		{
			InitializeComponent();

            // Design-time previews stop here, skipping the navigation bar change.
            if (DesignMode.IsDesignModeEnabled) return;

            // Hide Navigation Bar
            NavigationPage.SetHasNavigationBar(this, false);
        }
	}
}
