/*
 * Lists the user's past orders ten per page and lets the user delete or rebook an order.
 * _pageNumber is the state shared by InitializeAsync, delete and load-more. The first two reset it
 * to 0 and reload, and OnLoadMoreCommand fetches the next page. Each load copies the current items
 * and the new page into a new collection and assigns it to Data. On the way, canceled orders whose
 * status reads as a no-show are marked NoShow. Rebooking builds a CreateOrderRequest from the
 * order and navigates home with it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using DeviceInfo = Xamarin.Essentials.DeviceInfo;

namespace BeltaFen.Core.ViewModels
{
    public class HistoryViewModel : ViewModelBase
    {
        #region Properties
        readonly IOrderService _orderService;
        IEventTracker _eventTracker;
        /// <summary>
        /// The index of the next page to request. OnLoadMoreCommand advances it when it fetches and
        /// steps it back on failure.
        /// </summary>
        public int _pageNumber = 0;
        bool _showMenuIcon;
        /// <summary>
        /// Starts empty and non-null, so the Data getter and Clear calls are valid before the first
        /// load.
        /// </summary>
        private ObservableCollection<Order> _data = new ObservableCollection<Order>();
        bool _showMessage;
        /// <summary>
        /// Shown while loading, and replaced only when a load leaves the list empty.
        /// </summary>
        string _searchLabel = "Looking for your orders.";
        bool _showList;
        Order _selectedHistory;
        protected Application CurrentApplication
        {
            get { return Application.Current; }
        }

        #endregion

        #region Commands
        public ICommand OpenMenuCommand
        {
            get { return new Command(OnOpenMenu); }
        }

        public ICommand LoadMoreCommand
        {
            get { return new Command(OnLoadMoreCommand); }
        }

        public ICommand DeleteCommand
        {
            get { return new Command<object>(OnDeleteCommand); }
        }

        public ICommand RebookCommand
        {
            get { return new Command<object>(OnRebookCommand); }
        }

        public ICommand OnItemTappedCommand { get; set; }
        #endregion

        #region Constructor 
        public HistoryViewModel(IConnectionService connectionService, INavigationService navigationService,
            IDialogService dialogService, IOrderService orderService) :
             base(connectionService, navigationService, dialogService)
        {
            DeviceDisplay.MainDisplayInfoChanged += OnMainDisplayInfoChanged;
            OnMainDisplayInfoChanged(null, null);
            _orderService = orderService;
        }
        #endregion

        #region Properties

        public bool ShowMessage
        {
            get => _showMessage;
            set
            {
                _showMessage = value;
                OnPropertyChanged(nameof(ShowMessage));
            }
        }


        public string SearchLabel
        {
            get => _searchLabel;
            set
            {
                _searchLabel = value;
                OnPropertyChanged(nameof(SearchLabel));
            }
        }

        public ObservableCollection<Order> Data
        {
            get
            {
                // Every read of Data recomputes these flags, so the empty-state message and the
                // list swap whenever a binding reads Data, such as after the setter raises its
                // change.
                ShowMessage = _data.Count == 0;
                ShowList = !ShowMessage;

                return _data;
            }
            set
            {
                _data = value;
                OnPropertyChanged(nameof(Data));
            }
        }

        public bool ShowList
        {
            get => _showList;
            set
            {
                _showList = value;
                OnPropertyChanged(nameof(ShowList));
            }
        }

        public Order SelectedHistory
        {
            get => _selectedHistory;
            set
            {
                _selectedHistory = value;
                OnPropertyChanged(nameof(SelectedHistory));
            }
        }

        public bool ShowMenuIcon
        {
            get => _showMenuIcon;
            set
            {
                _showMenuIcon = value;
                OnPropertyChanged(nameof(ShowMenuIcon));
            }
        }

        #endregion

        #region Command Actions
        async void OnDeleteCommand(object obj)
        {
            // A null or non-Order argument makes historyItem null. The Id access then throws
            // inside the try and shows the delete error.
            var historyItem = obj as Order;

            try
            {
                await _orderService.DeleteOrderAsync(historyItem.Id);
            }
            catch (Exception)
            {
                await DialogService.ShowDialog("Error occured while deleting the ride. Please try again later.", "Error", "OK");
                return;
            }

            // After the server delete, the list is cleared and reloaded from the first page.
            Data.Remove(historyItem);

            Data.Clear();
            _pageNumber = 0;

            OnLoadMoreCommand();
        }

        void OnRebookCommand(object obj)
        {
            var historyItem = obj as Order;

            // The request is built from the tapped order and passed as the navigation parameter to
            // HomeViewModel.
            var request = new CreateOrderRequest(historyItem);

            try
            {
                // Tracking runs inside its own try, and any failure is ignored, so the rebook
                // navigation below still happens.
                _eventTracker = Xamarin.Forms.DependencyService.Get<IEventTracker>();

                var eventData = new Dictionary<string, string>()
                    {
                        {"order_id", historyItem.Id.ToString() }
                    };

                _eventTracker.SendEvent("rebook_trip", eventData);
            }
            catch (Exception ex)
            {

            }

            // The navigation task is not awaited.
            NavigationService.NavigateToAsync<HomeViewModel>(request);
        }

        async void OnLoadMoreCommand()
        {
            IsBusy = true;

            try
            {
                // The postfix increment passes the current page and then advances it. The first
                // call requests page 0 of size 10 and leaves _pageNumber at 1.
                var orders = await _orderService.GetOrders(_pageNumber++, 10);

                if (orders != null && orders.Count > 0)
                {
                    // Collecting the items into a new collection and assigning it once raises one
                    // Data change, not one per added item.
                    var tempData = new ObservableCollection<Order>();

                    Data.ForEach(d =>
                   {
                       tempData.Add(d);
                   });

                    foreach (var order in orders)
                    {
                        // Each canceled order costs one extra status request. A status id equal to
                        // "wosnoshow" in any letter case turns it into NoShow.
                        if (order.Status == OrderStatus.Canceled)
                        {
                            var status = await _orderService.GetOrderStatus(order.Id);

                            if (status.IBSStatusId.ToLower() == "wosnoshow")
                            {
                                order.Status = OrderStatus.NoShow;
                            }
                        }

                        tempData.Add(order);
                    }

                    Data = tempData;
                }

                // An empty list after loading, which includes a first page with no orders,
                // replaces the searching text with the no-orders message.
                if (Data.Count == 0)
                {
                    SearchLabel = "Sorry you have no orders yet.";
                }
            }
            catch (Exception ex)
            {
                // The page that failed is asked for again on the next load.
                _pageNumber--;
                await DialogService.ShowDialog("Error occured while loading your rides. Please try again later.", "Error", "OK");
            }
            finally
            {
                IsBusy = false;
            }
        }

        void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            var mainDisplayInfo = e == null ? DeviceDisplay.MainDisplayInfo : e.DisplayInfo;

            var isPhone = DeviceInfo.Idiom == DeviceIdiom.Phone;
            var isPortrait = mainDisplayInfo.Orientation == DisplayOrientation.Portrait;

            // This reduces to the orientation alone, so phones and other devices both show the
            // menu icon only in portrait.
            ShowMenuIcon = (isPhone && isPortrait) || (!isPhone && isPortrait);
        }

        void OnOpenMenu()
        {
            var mainView = CurrentApplication.MainPage as MainView;

            if (mainView != null)
            {
                mainView.IsPresented = true;
            }
        }
        #endregion

        #region InitializeAsync

        public override async Task InitializeAsync(object data)
        {
            // Each open lists from the first page again, as a delete does. The load runs on the
            // calling thread without blocking it; OnLoadMoreCommand is async void.
            Data.Clear();
            _pageNumber = 0;
            OnLoadMoreCommand();
        }
        #endregion
    }
}
