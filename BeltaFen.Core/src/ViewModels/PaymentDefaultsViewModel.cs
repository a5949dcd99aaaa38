using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.ViewModels.Base;

namespace BeltaFen.Core.ViewModels
{
    /// <summary>
    /// Stands for the card registration page of the payment SDK in the navigation mappings.
    /// </summary>
    public class PaymentDefaultsViewModel : ViewModelBase
    {
        public PaymentDefaultsViewModel(IConnectionService connectionService, INavigationService navigationService, IDialogService dialogService)
            : base(connectionService, navigationService, dialogService)
        {
        }
    }
}
