/*
 * Runs the home screen's map and bottom drawers. Button and event handlers build Xamarin.Forms
 * Animation objects that move drawers between heights taken from DrawerPanningSettings and
 * cross-fade cards, buttons and lists. Map touches drive a timing scheme: touch begin stops the
 * timers and hides the pickup card, while touch end and visible-region changes restart a 200 ms
 * locate timer and a 100 ms search timer. Once no finger is down, the locate timer hands off to
 * Locate on the main thread, which sets the pickup address from the map centre. The flags
 * _userTouch, _userMoving and _locateSinceMove are shared by these handlers and decide whether a
 * locate runs, and that it runs once per gesture.
 */
using Autofac;
using Plugin.Messaging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using BeltaFen.Core.Contracts.Services;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Controls;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;
using BeltaFen.Core.Services;
using BeltaFen.Core.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Views
{
    public partial class HomeView : ContentPage
    {
        public void Pickup_Clicked(object sender, EventArgs e)
        {
            PickupSearch.Focus();
        }

        private void ErrorOK_Clicked(object sender, EventArgs e)
        {
            // The message drawer fades from 1 to 0 over the first half of the 500 ms run (0–250
            // ms), then the drawer animation toward target 0 plays over the second half (250–500
            // ms), so the drawer is already transparent before it moves.
            var animation = new Animation();
            var drawerAnimation = CreateDrawerAnimation(MessageDrawer, 0, Easing.Linear);
            animation.Add(0.5, 1, drawerAnimation);
            animation.Add(0, 0.5, new Animation((v) => MessageDrawer.Opacity = v, 1, 0));
            // Committing under the "ChildAnimations" handle on this page replaces any animation
            // still running under the same handle and owner, so a rapid second tap restarts from
            // the current values rather than stacking.
            animation.Commit(
                this, "ChildAnimations", 16, 500, null, null, null
            );
        }

        private void OrderDetailsOpen_Clicked(object sender, EventArgs e)
        {
            var panningSettings = DrawerPanningSettings[OrderDetailsDrawer.Id];
            var animation = new Animation();
            // The drawer moves to its LayoutPropHeightMax over the whole 500 ms, with no opacity
            // change, so it must already be visible for the open to be seen.
            var drawerAnimation = CreateDrawerAnimation(OrderDetailsDrawer, panningSettings.LayoutPropHeightMax, Easing.Linear);
            animation.Add(0, 1, drawerAnimation);
            animation.Commit(
                this, "ChildAnimations", 16, 500, null, null, null
            );

        }

        private void CloseOrderDeatailsDrawer()
        {
            var panningSettings = DrawerPanningSettings[OrderDetailsDrawer.Id];
            var animation = new Animation();
            // Closing targets LayoutPropHeightMin rather than 0, and the opacity ramp from 0 to 1
            // in the last quarter (375–500 ms) leaves the drawer fully opaque at its minimum
            // height.
            var drawerAnimation = CreateDrawerAnimation(OrderDetailsDrawer, panningSettings.LayoutPropHeightMin, Easing.Linear);
            animation.Add(0, 1, drawerAnimation);
            animation.Add(0.75, 1, new Animation((v) => OrderDetailsDrawer.Opacity = v, 0, 1));
            animation.Commit(
                this, "ChildAnimations", 16, 500, null, null, null
            );
        }

        private void PullUpDrawerAnimation()
        {
            var panningSettings = DrawerPanningSettings[OrderStatusDrawer.Id];
            var animation = new Animation();
            var drawerAnimation = CreateDrawerAnimation(OrderStatusDrawer, panningSettings.LayoutPropHeightMax, Easing.Linear);
            animation.Add(0, 1, drawerAnimation);
            animation.Add(0.75, 1, new Animation((v) => OrderStatusExtraInfo.Opacity = v, 0, 1));
            // This uses the handle "ChildAnimation" (singular), so it does not replace a
            // "ChildAnimations" run on the page and both can play at once.
            animation.Commit(
                this, "ChildAnimation", 16, 500, null, null, null
            );
        }

        private void PullUpDrawerEvent(object sender, PullUpBottomDrawerEventArgs e)
        {
            // Both branches are queued with Device.BeginInvokeOnMainThread because they change
            // view properties.
            if (e.pullUpDrawer)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    PullUpDrawerAnimation();
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var animation = new Animation();
                    // The lambda ignores v and writes 0 on every tick, so the extra info is hidden
                    // on the first frame instead of fading; the drawer height is left where it is.
                    animation.Add(0, 1, new Animation((v) => OrderStatusExtraInfo.Opacity = 0, 0, 1));
                    animation.Commit(
                        this, "ChildAnimation", 16, 500, null, null, null
                    );
                });
            }
        }


        private void OrderDetailsDone_Clicked(object sender, EventArgs e)
        {
            CloseOrderDeatailsDrawer();
        }

        private void OnStatusChange(object sender, StatusChangedEventArgs e)
        {
            // IsVisible is cleared right after the fade starts, so the pin disappears at once and
            // the fade only leaves its opacity at 0.
            StartPinImage.FadeTo(0, 250);
            StartPinImage.IsVisible = false;
            var panningSettings = DrawerPanningSettings[AddressDrawer.Id];
            var orderStatusSettings = DrawerPanningSettings[OrderStatusDrawer.Id];
            // The order status drawer's opacity serves as its shown/hidden state: with
            // ShowOrderStatus true and opacity 0 it is shown, with false and opacity above 0 it is
            // hidden, and any other combination leaves the drawers untouched.
            if (e.ShowOrderStatus && OrderStatusDrawer.Opacity == 0)
            {
                // Over 1000 ms: in the first 500 ms the status drawer moves to its minimum height
                // while its extra info fades out, then in the second 500 ms it fades in to
                // opacityValue while the start card and address drawer fade out.
                var animation = new Animation();
                var orderStatusAnimation = CreateDrawerAnimation(OrderStatusDrawer, orderStatusSettings.LayoutPropHeightMin, Easing.Linear);
                animation.Add(0, 0.5, orderStatusAnimation);
                animation.Add(0.5, 1, new Animation((v) => OrderStatusDrawer.Opacity = v,0, opacityValue));
                animation.Add(0, 0.5, new Animation((v) => OrderStatusExtraInfo.Opacity = v, opacityValue, 0));
                animation.Add(0.5, 1, new Animation((v) => StartInfoCard.Opacity = v, opacityValue, 0));
                animation.Add(0.5, 1, new Animation((v) => AddressDrawer.Opacity = v, opacityValue, 0));
                animation.Commit(
                    this, "ChildAnimations", 16, 1000, null, null, null
                );
            }
            else if (!e.ShowOrderStatus && OrderStatusDrawer.Opacity > 0)
            {
                // The reverse swap: the status drawer moves toward target 0 in the first 500 ms,
                // then the address drawer returns to its minimum height and fades in, the status
                // drawer fades out and the start card fades back in.
                var animation = new Animation();
                var orderStatusAnimation = CreateDrawerAnimation(OrderStatusDrawer, 0, Easing.Linear);
                var addressAnimation = CreateDrawerAnimation(AddressDrawer, panningSettings.LayoutPropHeightMin, Easing.Linear);
                animation.Add(0, 0.5, orderStatusAnimation);
                animation.Add(0.5, 1, addressAnimation);
                animation.Add(0.5, 1, new Animation((v) => AddressDrawer.Opacity = v, 0, opacityValue));
                animation.Add(0.5, 1, new Animation((v) => OrderStatusDrawer.Opacity = v, opacityValue, 0));
                animation.Add(0.5, 1, new Animation((v) => StartInfoCard.Opacity = v,  0, opacityValue));
                animation.Add(0, 0.25, new Animation((v) => DestinationSearchResults.Opacity = v, opacityValue, 0));
                DestinationSearchResults.IsVisible = false;
                animation.Commit(
                    this, "ChildAnimations", 16, 1000, null, null, null
                );
            }
            // Runs after either branch, and also when neither applies, so the map's bounds are
            // reset to (0, 0, 1, 1) on every status event.
            map.SetValue(AbsoluteLayout.LayoutBoundsProperty, new Rectangle(0, 0, 1, 1));
        }


        private void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            // A null e makes the method read the current DeviceDisplay.MainDisplayInfo, so it can
            // be called directly to apply the present orientation.
            displayInfo = e == null ? DeviceDisplay.MainDisplayInfo : e.DisplayInfo;
            bool isPhone = DeviceInfo.Idiom == DeviceIdiom.Phone;
            bool isPortrait = displayInfo.Orientation == Xamarin.Essentials.DisplayOrientation.Portrait;
            var layout = AddressDrawer;
            // The first drawer with a non-zero height wins, checked in the order OrderStatus,
            // Vehicle, ChangeAddress, Address; if none has height, AddressDrawer is resized.
            if (OrderStatusDrawer.GetLayoutBounds().Height > 0)
            {
                layout = OrderStatusDrawer;
            }
            else if (VehicleDrawer.GetLayoutBounds().Height > 0)
            {
                layout = VehicleDrawer;
            }
            else if (ChangeAddressDrawer.GetLayoutBounds().Height > 0) 
            {
                layout = ChangeAddressDrawer;
            }
            else if (AddressDrawer.GetLayoutBounds().Height > 0) 
            {
                layout = AddressDrawer;
            }
            var panningSettings = DrawerPanningSettings[layout.Id];
            var layoutPropHeight = layout.GetLayoutBounds().Height;
            // The drawer's Y is kept from its current bounds; only X, width and height are
            // recomputed below.
            var layoutPropY = layout.GetLayoutBounds().Y;
            // Portrait uses x 0.5, full width and the minimum height. Landscape uses x 0.05, width
            // layoutPropHeightMid and the minimum height plus landscapeHeightOffset. Other
            // orientations keep the layoutPropX and layoutPropWidth field values from the previous
            // call and the drawer's current height.
            switch (displayInfo.Orientation)
            {
                case Xamarin.Essentials.DisplayOrientation.Portrait:
                    layoutPropX = 0.5;
                    layoutPropWidth = 1;
                    layoutPropHeight = panningSettings.LayoutPropHeightMin;
                    layoutPropHeightMap = 0.88;
                    break;
                case Xamarin.Essentials.DisplayOrientation.Landscape:
                    layoutPropX = .05;
                    layoutPropWidth = layoutPropHeightMid;
                    layoutPropHeight = panningSettings.LayoutPropHeightMin + landscapeHeightOffset;
                    layoutPropHeightMap = 1;
                    break;
                default:
                    break;
            }
            if(sender == null)
            {
                // A null sender forces the minimum height even in landscape: with a minimum of 0.3
                // and an offset of 0.1, an orientation event gives 0.4 but a direct call gives
                // 0.3.
                layoutPropHeight = panningSettings.LayoutPropHeightMin;
            }
            var box = new Rectangle(layoutPropX, layoutPropY, layoutPropWidth, layoutPropHeight);
            layout.SetValue(AbsoluteLayout.LayoutBoundsProperty, box);
            // The expression reduces to isPortrait, so the menu icon shows in portrait on phones
            // and other idioms alike.
            ViewModel.ShowMenuIcon = (isPhone && isPortrait) || (!isPhone && isPortrait);
        }

        private async void OnTouchEnded(object sender, MapEventArgs e)
        {
            _locateSinceMove = false;//Allow locate to happen again
            // Clearing _userTouch below lets this 200 ms locate timer go on to Locate instead of
            // rescheduling itself.
            ResetLocateTimer();
            _userTouch = false;
            // Restores the pickup card, triangle, estimate bubble and address drawer to full scale
            // and opacity; the await finishes after the longest of them, about 500 ms.
            await Task.WhenAll
            (
                StartInfoCard.ScaleTo(1, 500, Easing.CubicInOut),
                StartInfoCard.FadeTo(1, 350, Easing.CubicInOut),
                PickupTriangle.ScaleTo(1, 500, Easing.CubicInOut),
                PickupTriangle.FadeTo(1, 350, Easing.CubicInOut),
                EstimateBubble.ScaleTo(1, 500, Easing.CubicInOut),
                EstimateBubble.FadeTo(1, 350, Easing.CubicInOut),
                AddressDrawer.FadeTo(1, 350, Easing.CubicInOut)
            ).ContinueWith(async t => {
                return true;
                });

            // The search timer starts only after the restore animations, so _userMoving is cleared
            // about 600 ms after touch end, later than the locate timer's first tick at about 200
            // ms, when Locate still sees _userMoving set.
            ResetSearchTimer();

        }
        private async void OnTouchBegin(object sender, MapEventArgs e)
        {
            _locateSinceMove = false;

            if (MapSearchTimer != null && MapSearchTimer.Enabled)
            {
                MapSearchTimer.Stop();
            }
            // With more than one finger down, only the search timer is stopped; the other timers,
            // flags and cards are left unchanged.
            if (e.TouchCount > 1)
            {
                return;
            }
            // A single-finger touch stops all three timers, switches back to pickup mode, clears
            // the pickup text and search results, and marks the map as touched and moving.
            MapSearchTimer?.Stop();
            MapZoomTimer?.Stop();
            LocateTimer?.Stop();
            LocateButton.IsVisible = true;
            ViewModel.AddressType = OrderAddressType.Pickup;
            ViewModel.ShowConfirmLocation = false;
            PickupSearch.Unfocus();
            ViewModel.ShowSearchResults = false;
            ViewModel.PickupAddressText = "";

            _userMoving = true;
            _userTouch = true;

            // The condition is true unless both the vehicle drawer and the order status drawer are
            // visible.
            if (!VehicleDrawer.IsVisible || !OrderStatusDrawer.IsVisible)
            {
                //Only hides the card if its opacity is not 0, otherwise there is no need to hide it
                if (StartInfoCard.Opacity != 0)
                {
                    await Task.WhenAll
                        (
                            StartInfoCard.FadeTo(0, 500, Easing.CubicInOut),
                            StartInfoCard.ScaleTo(0, 1000, Easing.CubicInOut),
                            PickupTriangle.FadeTo(0, 500, Easing.CubicInOut),
                            PickupTriangle.ScaleTo(0, 1000, Easing.CubicInOut),
                            EstimateBubble.FadeTo(0, 500, Easing.CubicInOut),
                            EstimateBubble.ScaleTo(0, 1000, Easing.CubicInOut)
                        );
                }
            }
        }

        /// <summary>
        /// Each call stops any running search timer and creates a new 100 ms one-shot timer;
        /// AutoReset false makes it fire once, on a thread-pool thread.
        /// </summary>
        private async void ResetSearchTimer()
        {
            if (MapSearchTimer != null && MapSearchTimer.Enabled)
            {
                MapSearchTimer.Stop();
            }
            MapSearchTimer = new System.Timers.Timer(100);

            MapSearchTimer.Elapsed += MapSearchTimeElapsed;
            MapSearchTimer.AutoReset = false;
            MapSearchTimer.Enabled = true;
        }

        /// <summary>
        /// Each call pushes the locate check 200 ms later: region changes at 0, 150 and 300 ms give
        /// a single tick at 500 ms.
        /// </summary>
        private void ResetLocateTimer()
        {
            //add locate delay timer
            if (LocateTimer != null && LocateTimer.Enabled)
            {
                LocateTimer.Stop();
            }
            LocateTimer = new System.Timers.Timer(200);


            LocateTimer.Elapsed += LocateTimerElapsed;
            LocateTimer.AutoReset = false;
            LocateTimer.Enabled = true;
        }

        private void LocateTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // While a finger is still down, the locate check keeps rescheduling itself in 200 ms
            // steps, so the pickup address is only looked up after the touch ends. The timer
            // fires on a pool thread; the locate reads the map and the view, so it runs on the
            // main thread.
            if(_userTouch){
                ResetLocateTimer();
                return;
            }
            Device.BeginInvokeOnMainThread(Locate);
        }

        private void Map_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only VisibleRegion changes are handled; every pan or zoom puts the screen back into
            // pickup mode.
            if (e.PropertyName == "VisibleRegion")
            {
                ViewModel.AddressType = OrderAddressType.Pickup;
                _userChangedZoom = true;
                _userMoving = true;
                // While a finger is down, or until a locate has run since the last touch, each
                // region change restarts the locate timer; a region change after a locate with no
                // finger down does not, until the next touch clears _locateSinceMove.
                if(_userTouch || !_locateSinceMove){
                    ResetLocateTimer();
                }
            }
        }

        private async void MapSearchTimeElapsed(object sender, ElapsedEventArgs e)
        {
            Console.WriteLine("-------------Hit search timer!");
            // Runs on a timer thread; clearing _userMoving makes later Locate calls do nothing
            // until a touch or region change sets it again.
            _userMoving = false;
        }

        private async void Locate()
        {
            Console.WriteLine("-------------Locate!");
            // A locate needs the map to have been moved, pickup mode, a known visible region, the
            // view model not initializing and the address drawer not fully transparent.
            if (_userMoving && ViewModel.AddressType == OrderAddressType.Pickup
                && map.VisibleRegion != null && !ViewModel.Initializing
                    && AddressDrawer.Opacity > 0)
            {
                if(!_locateSinceMove){
                    _locateSinceMove = true;//Only want 1 locate when user has stopped tapping screen
                }else{
                    return;
                }
                
                // The pickup position comes from the centre of the visible map region, not from
                // the device's GPS, so the pickup address follows wherever the map is panned.
                ViewModel.UserLocation = new Xamarin.Essentials.Location(map.VisibleRegion.Center.Latitude, map.VisibleRegion.Center.Longitude);
                if (ViewModel.UserLocation != null)
                {
                    ViewModel.UserPosition = ViewModel.UserLocation.ToPostion();
                    await ViewModel.SetAddress(MapPinType.Pickup, ViewModel.UserLocation);
                }
            }
        }

        private void MapZoomTimeElapsed(object sender, ElapsedEventArgs e)
        {
            // Clears the zoom flag that Map_PropertyChanged sets on each region change.
            _userChangedZoom = false;
            Console.WriteLine("-------------Hit zoom timer!");
        }

        #region Instant Order Handlers
        
        void Skipped_Clicked(object sender, EventArgs args)
        {
            // The ?. skips hiding the keyboard when no IKeyboardHelper is registered.
            DependencyService.Get<IKeyboardHelper>()?.HideKeyboard();
            ViewModel.SkipDOAddressSelected = true;
            
            // The setting is read on every tap and stored in the field; when true, only the
            // confirmation prompt is shown and PerformSkipped is not called here.
            isConfirmedAddresses = _systemSettingsDataService.GetSettingValue<bool>("ConfirmAddresses");

            if (isConfirmedAddresses)
            {
                ViewModel.ShowConfirmPUDO = true;
            }
            else
            {
                PerformSkipped(sender, args);
            }
        }
      
        void CancelFeedback(object sender, EventArgs e)
        {
            ViewModel.ShowCancelledRideFeedback = false;
        }

        void SubmitFeedback(object sender, EventArgs e)
        {
            ViewModel.SendFirebaseCancelledEvent();
        }

        void QuitApp(object sender, EventArgs e)
        {
            // The minimum-version prompt is hidden before the view model closes the app.
            ViewModel.ShowMinimumAppVersion = false;
            ViewModel.CloseApp();
        }

        void UpdateApp(object sender, EventArgs e)
        {
            ViewModel.OpenAppStore();
        }

        void PerformSkipped(object sender, EventArgs args)
        {
            // Collapses the address drawer first by calling the cancel handler directly; it does
            // not use its sender or args, so nulls are passed.
            DropoffAddressCancel_Click(null, null);

            // Non-service clients, and service clients whose selected service has sub-vehicle
            // types, go to vehicle selection. A service client with no selected service, or one
            // without sub-types, goes straight to order confirmation with no dropoff.
            if (!ViewModel.IsServiceClient || (ViewModel.SelectedService != null && ViewModel.SelectedService.SubVehicleTypes.Any()))
            {
                Destination.FadeTo(1, 250);
                DestinationSearchResults.FadeTo(1, 250);
                BookNowButton.FadeTo(0, 250);
                BookNowButton.IsVisible = false;
                ViewModel.SelectedEstimateText = "";
                ViewModel.GotoVehicleSelection(null);
                DropoffSearchResults_ItemSelected(sender, new SelectedItemChangedEventArgs(new object(), 0));
            }
            else
            {
                // The estimate text is cleared only when a vehicle is selected and its text is
                // non-null.
                if (ViewModel.SelectedVehicle != null && ViewModel.SelectedVehicle.EstimateText != null)
                {
                    ViewModel.SelectedVehicle.EstimateText = "";
                }
                ViewModel.OnVehicleSelected(ViewModel.SelectedVehicle);
                ViewModel.DropoffAddress = null;
                ChangeToText.Text = "";
                ViewModel.DropoffAddressText = "not specified";
                ShowOrderConfirmation();
            }            
        }

        #endregion

        private void DropoffAddress_Clicked(object sender, EventArgs args)
        {
            var panningSettings = DrawerPanningSettings[AddressDrawer.Id];
            // Opening the drawer for a destination sets the address type that the search and
            // selection handlers act on.
            ViewModel.AddressType = OrderAddressType.Destination;
            displayInfo = displayInfo;          
            Animation animation = new Animation();
            // Drawer growth and the button swap play in the second half (250–500 ms), while the
            // destination results and vehicle list fade in during the first 125 ms and 250 ms.
            var drawerAnimation = CreateDrawerAnimation(AddressDrawer, panningSettings.LayoutPropHeightMax);
            animation.Add(0.5, 1, drawerAnimation);
            animation.Add(0.5, 1, new Animation((v) => AddressCancelButton.Opacity = v, 0, 1));
            
            animation.Add(0.5, 1, new Animation((v) => AddressSkipButton.Opacity = v, 1, 0));
            // The skip button is hidden at once, so its fade from 1 to 0 is not seen.
            AddressSkipButton.IsVisible = false;
            animation.Add(0.5, 1, new Animation((v) => StartInfoCard.Opacity = v, opacityValue, 0));
            animation.Add(0, 0.25, new Animation((v) => DestinationSearchResults.Opacity = v, 0, 1));
            animation.Add(0, 0.5, new Animation((v) => VehicleList.Opacity = v, 0, 1));
            // Committed on AddressDrawer under "SimpleAnimation", so it does not replace
            // page-level "ChildAnimations" runs. The finished callback makes the cancel button,
            // results and vehicle list visible only after the 500 ms run ends.
            animation.Commit(
                AddressDrawer, "SimpleAnimation", 16, 500, Easing.Linear,
                (v, c) =>
                {
                    AddressCancelButton.IsVisible = true;
                    DestinationSearchResults.IsVisible = true;
                    VehicleList.IsVisible = true;
                },
                null);
            Console.WriteLine("Exited DropoffAddress_Clicked");
        }


        private void DropoffAddressCancel_Click(object sender, EventArgs args)
        {
            var panningSettings = DrawerPanningSettings[AddressDrawer.Id];
            // The address type stays Destination after cancelling; OnTouchBegin and
            // Map_PropertyChanged switch it back to Pickup.
            ViewModel.AddressType = OrderAddressType.Destination;
            displayInfo = displayInfo;          
            Animation animation = new Animation();
            // Mirrors DropoffAddress_Clicked: the drawer shrinks to its minimum height and the
            // cancel button fades out over 250–500 ms, while the results fade out in the first 125
            // ms.
            var drawerAnimation = CreateDrawerAnimation(AddressDrawer, panningSettings.LayoutPropHeightMin);
            animation.Add(0.5, 1, drawerAnimation);
            animation.Add(0.5, 1, new Animation((v) => AddressCancelButton.Opacity = v, 1, 0));

            // The skip button is restored only when the "DestinationIsRequired" setting is false.
            if (!_systemSettingsDataService.GetSettingValue<bool>("DestinationIsRequired"))
            {
                AddressSkipButton.IsVisible = true;
                animation.Add(0.5, 1, new Animation((v) => AddressSkipButton.Opacity = v,0, 1));
            }

            animation.Add(0.5, 1, new Animation((v) => StartInfoCard.Opacity = v, 0, opacityValue));
            animation.Add(0, 0.25, new Animation((v) => DestinationSearchResults.Opacity = v, 1, 0));
            // The finished callback hides the cancel button and search results only after their
            // fades complete, so they do not vanish mid-animation.
            animation.Commit(
                AddressDrawer, "SimpleAnimation", 16, 500, Easing.Linear,
                (v, c) =>
                {
                    AddressCancelButton.IsVisible = false;
                    DestinationSearchResults.IsVisible = false;
                },
                null);
        }
      
        private void SelectedChangeAddress_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // A null selection arrives when the list's selection is cleared and is ignored.
            if(e.SelectedItem == null)
            {
                return;
            }
            DependencyService.Get<IKeyboardHelper>()?.HideKeyboard();
            if (ViewModel.AddressType == OrderAddressType.ChangeDestination)
            {
                // Only in ChangeDestination mode does the change-address drawer collapse, its
                // height animating from 0.9 to 0 over 250 ms while the vehicle drawer fades to
                // opacityValue.
                var animation = new Animation((v) => ChangeAddressDrawer.SetValue(AbsoluteLayout.LayoutBoundsProperty, new Rectangle(1, 1, 1, v)), 0.9, 0);
                animation.Commit(ChangeAddressDrawer, "SimpleAnimation", 16, 250, Easing.Linear, null);
                VehicleDrawer.FadeTo(opacityValue, 250);
            }
        }
    }
}
