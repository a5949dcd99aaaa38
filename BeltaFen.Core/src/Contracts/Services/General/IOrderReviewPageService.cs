/*
 * Initialises, shows and hides an order review page, which can optionally be supplied as a
 * ContentPage.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Contracts.Services.General
{
    public interface IOrderReviewPageService
    {
        void InitOrderReviewPage(ContentPage orderReviewPage = null);
        void ShowOrderReviewPage();
        void HideOrderReviewPage();
    }
}
