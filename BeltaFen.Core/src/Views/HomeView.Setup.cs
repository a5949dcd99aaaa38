using System;
using System.Collections.Generic;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BeltaFen.Core.Views
{
    public partial class HomeView : ContentPage
    {
        /// <summary>
        /// Drawer heights are proportions of the page. OVERSHOOT is the small height a closed
        /// drawer keeps on iOS and the iPhone 6 to 8 bottom offset.
        /// </summary>
        const double OVERSHOOT = 0.1;

        /// <summary>
        /// The opacity cards, drawers and overlays fade in to.
        /// </summary>
        double opacityValue = 0.9;

        ISystemSettingsDataService _systemSettingsDataService;

        /// <summary>
        /// Panning limits of each drawer, keyed by the drawer's Id; filled once by
        /// SetupDrawerSettings.
        /// </summary>
        Dictionary<Guid, FramePanningSettings> DrawerPanningSettings = new Dictionary<Guid, FramePanningSettings>();

        double layoutPropHeightMax = 0.9;
        double layoutPropHeightMid = 0.5;
        double layoutPropHeightMap;
        double layoutPropX;
        double layoutPropWidth;
        double landscapeHeightOffset = 0.15;
        double layoutBoundsHeight;
        double? layoutHeight;
        double _bottomDeviceOffset;
        double _bottomDeviceOffsetForSatusDetail;
        double _topDeviceOffset;
        double StartScale;

        int direction;
        int estimateBubbleDownX;
        int estimateBubbleDownY;
        int estimateBubbleUpX;
        int estimateBubbleUpY;

        bool _locateSinceMove;
        bool _userChangedZoom;
        bool _userMoving;
        bool _userTouch;
        bool isConfirmedAddresses;
        bool centerOnUseriOS;

        System.Timers.Timer MapSearchTimer;
        System.Timers.Timer MapZoomTimer;
        System.Timers.Timer LocateTimer;

        DisplayInfo displayInfo;

        public HomeViewModel ViewModel => BindingContext as HomeViewModel;

        /// <summary>
        /// The view model comes from the XAML's AutoWireViewModel, so it is bound once
        /// InitializeComponent returns. The layout is set up for the device before the drawer
        /// limits are computed from it, and the drawers are then put at their starting height.
        /// </summary>
        public HomeView()
        {
            InitializeComponent();

            _systemSettingsDataService = AppContainer.Resolve<ISystemSettingsDataService>();

            ViewModel.StatusChange += OnStatusChange;
            ViewModel.ErrorMessage += OnErrorMessage;
            ViewModel.AddressChangeFocus += OnAddressChangeFocus;
            ViewModel.PullUpDrawerEvent += PullUpDrawerEvent;
            DeviceDisplay.MainDisplayInfoChanged += OnMainDisplayInfoChanged;

            SetupScreenByDevice();
            SetupDrawerSettings();
            OnMainDisplayInfoChanged(null, null);

            DestinationSearchResults.ItemTemplate = LoadDataTemplate();
            PickupSearchResults.ItemTemplate = new DataTemplate(CreateAddressCell);
            ChangeAddressResults.ItemTemplate = new DataTemplate(CreateAddressCell);

            // The view model sends these from timer and service threads, so the screen work is
            // moved to the main thread.
            MessagingCenter.Subscribe<HomeViewModel>(this, "CenterMap", (sender) =>
                Device.BeginInvokeOnMainThread(() => CenterMapOnUser()));
            MessagingCenter.Subscribe<HomeViewModel>(this, "UnfocusPickup", (sender) =>
                Device.BeginInvokeOnMainThread(() => PickupSearch.Unfocus()));
            MessagingCenter.Subscribe<HomeViewModel>(this, "CloseDetailsDrawer", (sender) =>
                Device.BeginInvokeOnMainThread(() => CloseOrderDeatailsDrawer()));
            MessagingCenter.Subscribe<HomeViewModel, int>(this, "RideComplete", (sender, arg) =>
                Device.BeginInvokeOnMainThread(() => OnOrderComplete()));
        }
    }
}
