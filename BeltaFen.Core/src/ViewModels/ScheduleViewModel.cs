/*
 * Holds no state or commands of its own; it only passes the connection, navigation and dialog
 * services to the shared view-model base.
 */
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Views;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    public class ScheduleViewModel : ViewModelBase
    {
        public ScheduleViewModel(IConnectionService connectionService, INavigationService navigationService, IDialogService dialogService)
            : base(connectionService, navigationService, dialogService)
        {
        }
    }
}
