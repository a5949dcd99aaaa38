/*
 * Initialises, shows and hides a no-internet page, which can optionally be supplied as a
 * ContentPage.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Contracts.Services.General
{
    public interface INoInternetPageService
    {
        void InitNoInternetPage(ContentPage noInternetPage = null);
        void ShowNoInternetPage();
        void HideNoInternetPage();
    }
}
