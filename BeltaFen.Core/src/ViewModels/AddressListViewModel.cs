/*
 * Shows the user's favourite addresses, each tagged with an icon that depends on whether it is the
 * work or home address in the user settings. InitializeAsync fills the list from the data passed
 * in and then subscribes to "UserSettingsChanged" messages from EditAddressViewModel. Later
 * reloads, whether from refresh, delete or that message, go through OnUserSettingsChangedReceived,
 * which fetches both settings and favourites from the services. Adding or selecting an address
 * leads to EditAddressViewModel, while delete goes through the address service and then reloads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    public class AddressListViewModel : ViewModelBase
    {
        private readonly IAddressService _addressService;
        private readonly IUserSettingsDataService _userSettingsDataService;
        
        private ObservableCollection<Address> _addresses;
        private bool _isRefreshing;
        private Address _selectedAddress;

        /// <summary>
        /// Each read of these command properties builds a new Command, so a binding gets a fresh
        /// instance every time it reads the property.
        /// </summary>
        public ICommand SelectedAddressCommand => new Command(OnAddressSelect);
        public ICommand DeleteCommand => new Command(OnDelete);
        public ICommand AddCommand => new Command(OnAdd);
        public ICommand RefreshCommand => new Command(() => OnRefresh());

        public async void OnRefresh()
        {
            // IsRefreshing is set around the awaited reload so a bound pull-to-refresh indicator
            // stays visible until the new list is assigned.
            IsRefreshing = true;
            await OnUserSettingsChangedReceived();
            IsRefreshing = false;
        }
        public AddressListViewModel(IConnectionService connectionService, INavigationService navigationService, IUserSettingsDataService userSettingsDataService, IDialogService dialogService, IAddressService addressService)
            : base(connectionService, navigationService, dialogService)
        {
            _addressService = addressService;
            _userSettingsDataService = userSettingsDataService;
        }
        
        public Address SelectedAddress
        {
            get => _selectedAddress;
            set
            {
                _selectedAddress = value;
                OnPropertyChanged(nameof(SelectedAddress));
            }
        }
        public ObservableCollection<Address> Addresses
        {
            get => _addresses;
            set
            {
                _addresses = value;
                OnPropertyChanged(nameof(Addresses));
            }
        }
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }
        private async void OnEdit(object obj)
        {
            var address = obj as Address;
            
            await NavigationService.NavigateToAsync<EditAddressViewModel>(address);
        }
        /// <summary>
        /// The loading page is hidden after the delete, the account update and the reload all
        /// succeed; a failure in any of them hides it and says so.
        /// </summary>
        private async void OnDelete(object obj)
        {
            // The loading page is created and shown before the first await, so it covers the
            // settings fetch, delete, account update and reload.
            DependencyService.Get<ILoadingPageService>().InitLoadingPage(new Views.PleaseWaitPage());
            DependencyService.Get<ILoadingPageService>().ShowLoadingPage();

            try
            {
                var address = obj as Address;
                var userSettings = await _userSettingsDataService.GetUserSettingsAsync();

                await _addressService.DeleteAddress(address.Id);

                // Passes the settings id, the deleted address id and the address type as its
                // integer value turned into text.
                await _addressService.UpdateAccountAddresses(userSettings.Id, address.Id, ((int)AddressTypes.Address).ToString());

                await OnUserSettingsChangedReceived();

                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                // The message is sent with this view model as sender, so the subscription below,
                // which only listens to EditAddressViewModel senders, does not receive it.
                MessagingCenter.Send(this, "UserSettingsChanged");
            }
            catch (Exception)
            {
                DependencyService.Get<ILoadingPageService>().HideLoadingPage();
                await DialogService.ShowDialog("Error occured while deleting the address. Please try again later.", "Error", "OK");
            }
        }
        private async void OnAdd(object obj)
        {
            await NavigationService.NavigateToAsync<EditAddressViewModel>();
        }

        public void InitializeMessenger()
        {
            MessagingCenter.Subscribe<EditAddressViewModel>(this, "UserSettingsChanged", (_) =>
            {
                // The reload task is not awaited, so the handler returns at once and Addresses is
                // replaced whenever the fetch finishes.
                OnUserSettingsChangedReceived();
            });
        }

        private async Task OnUserSettingsChangedReceived()
        {
            var userSettings = await _userSettingsDataService.GetUserSettingsAsync();
            var favoriteAddresses = await _addressService.GetFavoriteAddresses();

            // Work is checked before home, so an address whose id matches both WorkAddressId and
            // HomeAddressId gets "city". Any other address gets "map".
            favoriteAddresses.ForEach(a => a.Icon = a.Id == userSettings.WorkAddressId
                ? "city"
                : a.Id == userSettings.HomeAddressId ? "home" : "map");

            // The whole collection is replaced rather than edited, which raises a single
            // PropertyChanged for Addresses.
            Addresses = favoriteAddresses.ToObservableCollection();
        }

        private async void OnAddressSelect(object obj)
        {
            // The command parameter is expected to be the list's SelectedItemChangedEventArgs, and
            // its item is taken as an Address.
            var address = (obj as SelectedItemChangedEventArgs).SelectedItem as Address;
            await NavigationService.NavigateToAsync<EditAddressViewModel>(address);
        }
        
        public override async Task InitializeAsync(object data)
        {
            var settings = data as SettingsItem;
            // The navigation data must be a SettingsItem whose Value holds a List<Address>. The
            // initial list comes from that value, not from the address service.
            var addresses = settings.Value as List<Address>;
            var userSettings = await _userSettingsDataService.GetUserSettingsAsync();
            
            addresses.ForEach(a => a.Icon = a.Id == userSettings.WorkAddressId
                ? "city"
                : a.Id == userSettings.HomeAddressId ? "home" : "map");

            Addresses = addresses.ToObservableCollection();
            
            // The subscription is set up only after the first list is shown, so messages that
            // arrive during initialisation are not handled.
            InitializeMessenger();
        }
    }
}
