/*
 * Shows the user's scheduled rides and lets each one be opened or cancelled. LoadOrders asks the
 * order service for active order statuses, keeps only those whose IBSStatusId is "wossched" in any
 * letter case, and replaces ScheduledOrders with a new collection. InitializeAsync listens for the
 * ScheduledRideCancelled message from ScheduledRideDetailViewModel and starts a load; that message
 * and every cancel attempt through DeleteCommand reload the list as well. MoreCommand navigates to
 * the detail view model with the order id as a string. The constructor follows display orientation
 * so ShowMenuIcon is true only in portrait, and OpenMenuCommand opens the side menu when the main
 * page is a MainView.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.LocalIzation;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using OrderStatusDetail = BeltaFen.Core.Models.OrderStatusDetail;

namespace BeltaFen.Core.ViewModels
{
    /// <summary>
    /// Lists the user's scheduled rides and lets each be opened or cancelled.
    /// </summary>
    public class ScheduledRidesViewModel : ViewModelBase
    {
        private OrderStatusDetail _orderStatusDetail;
        private readonly ISystemSettingsDataService _systemSettingsDataService;
        private readonly IUserSettingsDataService _userSettingsDataService;
        private readonly IOrderService _orderService;
        private readonly ISettingsService _settingsService;
        /// <summary>
        /// LoadOrders swaps in a whole new collection instead of editing this one, so bound views
        /// learn of the change through the ScheduledOrders setter.
        /// </summary>
        private ObservableCollection<OrderStatusDetail> _scheduledOrders = new ObservableCollection<OrderStatusDetail>();
        private bool _showMenuIcon;

        #region Prop

        /// <summary>
        /// Each read of this property builds a new Command; the bound parameter, such as a tapped
        /// list item, is passed to OnMore.
        /// </summary>
        public ICommand MoreCommand => new Command<object>(OnMore);

        public ICommand DeleteCommand => new Command<object>(OnDelete);
        #endregion

        public ScheduledRidesViewModel(IConnectionService connectionService, 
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
            // The handler stays attached for the life of the display events, and each orientation
            // change recomputes ShowMenuIcon.
            DeviceDisplay.MainDisplayInfoChanged += OnMainDisplayInfoChanged;
            // Runs the handler once with nulls so ShowMenuIcon is set before any change event
            // arrives.
            OnMainDisplayInfoChanged(null, null);
        }

        public bool ShowMenuIcon
        {
            get { return _showMenuIcon; }
            set
            {
                _showMenuIcon = value;
                OnPropertyChanged(nameof(ShowMenuIcon));
            }
        }

        /// <summary>
        /// The menu icon shows in portrait.
        /// </summary>
        private void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            // e is null only for the priming call from the constructor, so the current display
            // info is read directly.
            var mainDisplayInfo = e == null ? DeviceDisplay.MainDisplayInfo : e.DisplayInfo;
            ShowMenuIcon = mainDisplayInfo.Orientation == DisplayOrientation.Portrait;
        }

        /// <summary>
        /// Nothing in this class assigns this; OnMore reads it when its parameter is not an
        /// OrderStatusDetail.
        /// </summary>
        public OrderStatusDetail ScheduledRide
        {
            get { return _orderStatusDetail; }
            set
            {
                _orderStatusDetail = value;
                OnPropertyChanged(nameof(ScheduledRide));
            }
        }

        public ObservableCollection<OrderStatusDetail> ScheduledOrders
        {
            get { return _scheduledOrders; }
            set
            {
                _scheduledOrders = value;
                OnPropertyChanged(nameof(ScheduledOrders));
            }
        }
        #region Methods

        public override async Task InitializeAsync(object data)
        {
            // Subscribes on every initialization; repeated calls can register the handler more
            // than once and reload several times.
            MessagingCenter.Subscribe<ScheduledRideDetailViewModel>(this, "ScheduledRideCancelled", (sender) =>
            {
                OnScheduledRideCancelled();
            });
            // Not awaited: initialization returns before the orders arrive and the list fills in
            // later.
            LoadOrders();
        }   

        private void OnScheduledRideCancelled()
        {
            LoadOrders();
        }

        public async void LoadOrders()
        {
            // Orders of every active status come back here; the filter below narrows them to
            // scheduled ones.
            var orders = await _orderService.GetActiveOrderStatus();
            // Null or empty results become an empty list rather than keeping stale entries.
            if(orders != null && orders.Any())
            {
                //show sccheduled rides only
                ScheduledOrders = 
                    new ObservableCollection<OrderStatusDetail>(orders.Where(o => o?.IBSStatusId?.ToLower() == "wossched"));
            }
            else
            {
                ScheduledOrders = new ObservableCollection<OrderStatusDetail>();
            }
        }

        public async void OnMore(object parameter)
        {
            OrderStatusDetail orderStatusDetail = parameter as OrderStatusDetail;
            if (orderStatusDetail == null)
            {
                // Falls back to the selected ride when the command has no order parameter; if both
                // are null the next line throws.
                orderStatusDetail = ScheduledRide;
            }

            // The detail view model receives the order id as a string in its navigation data.
            await NavigationService.NavigateToAsync<ScheduledRideDetailViewModel>(orderStatusDetail.OrderId.ToString());
        }

        public async void OnDelete(object parameter)
        {
            OrderStatusDetail orderStatusDetail = parameter as OrderStatusDetail;

            // The parameter must be an OrderStatusDetail; anything else makes orderStatusDetail
            // null and this line throws.
            if (await DialogService.ShowDialog($"Are you sure you want to cancel your ride on {orderStatusDetail.PickupDate.ToString("MMM d, h:mm tt")}", "Cancel Ride", AppResources.OkButtonText, AppResources.Cancel))
                {
                // The loading page is shown only after the user confirms; on a
                // ResponseStatusException it is hidden in the catch and again in finally.
                DependencyService.Get<ILoadingPageService>().ShowLoadingPage();
                try
                {
                    // A false result shows a generic error dialog, and a true one shows nothing;
                    // either way the list reloads in finally.
                    if (!await _orderService.CancelOrder(orderStatusDetail.OrderId))
                    {
                        await DialogService.ShowDialog(AppResources.StatusConfirmCancelRideError, AppResources.StatusConfirmCancelRideErrorTitle, AppResources.OkButtonText);
                    }
                }
                catch (ResponseStatusException ex)
                {
                    DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                    // A body that is empty or not the expected JSON gives no error code.
                    ResponseStatus errors = null;
                    try
                    {
                        // For example, a body of {"ErrorCode":"X"} makes the dialog show X, while
                        // a body that cannot be parsed leaves errors null.
                        errors = JsonConvert.DeserializeObject<ResponseStatus>(ex.Content);
                    }
                    catch (JsonException)
                    {
                    }
                    // With errors null, the dialog message is null.
                    await DialogService.ShowDialog(errors?.ErrorCode, "Cancel Order Error", "OK");
                }
                finally
                {
                    
                    // Reloads on every outcome so the list reflects the server state after any
                    // cancel attempt.
                    LoadOrders();
                    // LoadOrders is async void, so the loading page is hidden before the reload
                    // finishes.
                    DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                }
            }
        }

        protected Application CurrentApplication => Application.Current;

        public ICommand OpenMenuCommand => new Command(OnOpenMenu);

        private void OnOpenMenu()
        {
            // When the main page is any other type, the command does nothing.
            if (!(CurrentApplication.MainPage is MainView rootPage))
                return;

            // Setting IsPresented shows the root page's side menu.
            rootPage.IsPresented = true;
        }
        #endregion
    }
}
