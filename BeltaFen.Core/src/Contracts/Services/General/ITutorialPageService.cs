/*
 * Initialises, shows and hides a tutorial page; showing it takes the ScreenType it applies to.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Contracts.Services.General
{
    public interface ITutorialPageService
    {
        void InitTutorialPage(ContentPage tutorialIndicatorPage = null);
        void ShowTutorialPage(ScreenType screenId);
        void HideTutorialPage();
    }
}
