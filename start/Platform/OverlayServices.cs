// The Android head's overlay pages: the loading, no-internet and tutorial pages shown over the app.
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Views;
using Xamarin.Forms;

namespace BeltaFen.Start.Platform
{
	public class LoadingPageService : ILoadingPageService
	{
		public OverlayPage Overlay { get; } = new OverlayPage(() => new LoadingPage());

		public void InitLoadingPage(ContentPage loadingIndicatorPage = null) => Overlay.Init(loadingIndicatorPage);

		public void ShowLoadingPage() => Overlay.Show();

		public void HideLoadingPage() => Overlay.Hide();
	}

	public class NoInternetPageService : INoInternetPageService
	{
		public OverlayPage Overlay { get; } = new OverlayPage(() => new NoInternetView());

		public void InitNoInternetPage(ContentPage noInternetPage = null) => Overlay.Init(noInternetPage);

		public void ShowNoInternetPage() => Overlay.Show();

		public void HideNoInternetPage() => Overlay.Hide();
	}

	public class TutorialPageService : ITutorialPageService
	{
		public OverlayPage Overlay { get; } = new OverlayPage(() => new TutorialPage());

		public void InitTutorialPage(ContentPage tutorialIndicatorPage = null) => Overlay.Init(tutorialIndicatorPage);

		/// <summary>The tutorial page shows the part for this screen, so each screen gets its own page.</summary>
		public void ShowTutorialPage(ScreenType screenId)
		{
			Overlay.Init(new TutorialPage(screenId));
			Overlay.Show();
		}

		public void HideTutorialPage() => Overlay.Hide();
	}
}
