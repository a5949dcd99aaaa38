using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.ViewModels.Base;

namespace BeltaFen.Core.ViewModels
{
    /// <summary>
    /// View model of the (empty) pickup point info page; the pickup point itself is shown by
    /// PickupPointInfoControl on the home screen.
    /// </summary>
    public class PickupPointInfoViewModel : ViewModelBase
    {
        public PickupPointInfoViewModel(IConnectionService connectionService, INavigationService navigationService, IDialogService dialogService)
            : base(connectionService, navigationService, dialogService)
        {
        }
    }
}
