/*
 * Shows one scheduled order and lets the user cancel it. InitializeAsync loads the order by the id
 * passed in as text, and the cancel command confirms with the user, asks the order service to
 * cancel, announces success through MessagingCenter and then returns to the previous page whatever
 * the outcome.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    public class ScheduledRideDetailViewModel : ViewModelBase
    {
        private readonly ISystemSettingsDataService _systemSettingsDataService;
        private readonly IUserSettingsDataService _userSettingsDataService;
        private readonly IOrderService _orderService;
        private readonly ISettingsService _settingsService;
        private Order _order;

        #region Prop
        
        public ICommand CancelCommand => new Command(OnCancel);
        #endregion

        #region Commands

        private async void OnCancel()
        {
            // Only a true result from the confirmation dialog proceeds; the pickup date is
            // formatted like "Mar 5, 3:07 PM".
            if (await DialogService.ShowDialog("Are you sure you want to cancel your ride on "+ Order.PickupDate.ToString("MMM d, h:mm tt"), "Cancel Ride", "OK", "Cancel"))
            {
                DependencyService.Get<ILoadingPageService>().ShowLoadingPage();
                try
                {
                    if (await _orderService.CancelOrder(Order.Id))
                    {
                        // Subscribers to "ScheduledRideCancelled" receive this view model as
                        // sender and no payload.
                        MessagingCenter.Send(this, "ScheduledRideCancelled");
                    }
                    else
                    {
                        await DialogService.ShowDialog("Sorry there was an issue cancelling your order. Please contact dispatch.", "Cancel Order Error", "OK");
                    }
                }
                catch (ResponseStatusException ex)
                {
                    DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                    // The exception's raw content is parsed as a ResponseStatus, and its ErrorCode
                    // text becomes the dialog message.
                    var errors = JsonConvert.DeserializeObject<ResponseStatus>(ex.Content);
                    await DialogService.ShowDialog(errors.ErrorCode, "Cancel Order Error", "OK");
                }
                finally
                {
                    // Runs after success, refusal or a ResponseStatusException alike, so in each
                    // case the loading page is hidden and the page navigates back; other
                    // exceptions also pass through here before propagating.
                    DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                    await NavigationService.NavigateBackAsync();
                }
            }
        }
        #endregion

        public ScheduledRideDetailViewModel(IConnectionService connectionService, 
            IOrderService orderService, 
            INavigationService navigationService, 
            ISystemSettingsDataService systemSettingsDataService, 
            ISettingsService settingsService, 
            IUserSettingsDataService userSettingsDataService, 
            IDialogService dialogService)
            : base(connectionService, navigationService, dialogService)
        {
            _systemSettingsDataService = systemSettingsDataService;
            _userSettingsDataService = userSettingsDataService;
            _orderService = orderService;
            _settingsService = settingsService;
        }

        public Order Order
        {
            get { return _order; }
            set
            {
                _order = value;
                OnPropertyChanged(nameof(Order));
            }
        }

        #region Methods

        public override async Task InitializeAsync(object data)
        {
            // Data that is not a string, or text that is not a Guid, leaves orderId as Guid.Empty,
            // and the order is still requested with that id.
            Guid.TryParse(data as string, out Guid orderId);

            Order = await _orderService.GetOrder(orderId);
        }
        #endregion
    }
}
