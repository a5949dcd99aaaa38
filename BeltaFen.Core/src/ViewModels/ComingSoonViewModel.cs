/*
 * A view model with no state or commands of its own. It only passes the connection, navigation and
 * dialog services to ViewModelBase, so its page relies entirely on base-class behaviour.
 */
using JudoPayDotNet.Models;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;
using BeltaFen.Core.Models.FlightStats;
using BeltaFen.Core.Services.General;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    public class ComingSoonViewModel : ViewModelBase
    {
        public ComingSoonViewModel(IConnectionService connectionService, INavigationService navigationService, IDialogService dialogService) 
            : base(connectionService, navigationService, dialogService)
        {
        }
    }
}
