/*
 * Initialises, shows and hides a loading indicator page, which can optionally be supplied as a
 * ContentPage.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Contracts.Services.General
{
    public interface ILoadingPageService
    {
        void InitLoadingPage(ContentPage loadingIndicatorPage = null);
        void ShowLoadingPage();
        void HideLoadingPage();
    }
}
