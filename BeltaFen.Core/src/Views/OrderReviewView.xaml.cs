/*
 * Xamarin.Forms page code-behind whose constructor only loads its XAML layout.
 */
using BeltaFen.Core.Utility;
using Xamarin.Forms;

namespace BeltaFen.Core.Views
{
	public partial class OrderReviewView : ContentPage
	{
		public OrderReviewView()
		{
			// Without this call the page's XAML-declared controls are never created.
			InitializeComponent();
		}
	}
}
