using System;
using Xamarin.Forms;

namespace BeltaFen.Start.Platform
{
	/// <summary>
	/// A page shown over the app, as the Android head lays a view over the activity: it leaves the
	/// app's navigation as it is. Nothing is rendered here, so showing and hiding are printed.
	/// </summary>
	public class OverlayPage
	{
		readonly Func<ContentPage> _create;

		public OverlayPage(Func<ContentPage> create)
		{
			_create = create;
		}

		public ContentPage Page { get; private set; }

		public bool IsShown { get; private set; }

		public void Init(ContentPage page)
		{
			Page = page ?? _create();
		}

		public void Show()
		{
			if (Page == null)
				Init(null);
			IsShown = true;
			Console.WriteLine($"[overlay] {Page.GetType().Name} shown");
		}

		public void Hide()
		{
			if (!IsShown)
				return;
			IsShown = false;
			Console.WriteLine($"[overlay] {Page.GetType().Name} hidden");
		}
	}
}
