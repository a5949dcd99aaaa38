using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace BeltaFen.Core.Views
{
	public partial class ScheduledRideDetailView : global::Xamarin.Forms.ContentPage
	{
		/// <summary>
		/// Builds the page from its markup at runtime, then binds the named elements to fields so
		/// code can reach them.
		/// </summary>
		private void __InitComponentRuntime()
		{
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::BeltaFen.Core.Views.ScheduledRideDetailView));
			// Lookups run after loading; before it, the name scope is empty and both fields would
			// stay null.
			ScheduledRideDetailViewPage = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentPage>(this, "ScheduledRideDetailViewPage");
			Delete = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "Delete");
		}
	}
}
