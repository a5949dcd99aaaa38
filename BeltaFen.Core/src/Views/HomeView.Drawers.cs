/*
 * Drives the bottom drawers of the home page: a pan handler resizes whichever drawer Frame is
 * dragged, and click and selection handlers animate drawers between address entry, vehicle choice,
 * driver messaging and change-address states. Drawer heights are proportions of the parent
 * AbsoluteLayout, and each drawer's minimum, middle and maximum proportions come from
 * DrawerPanningSettings, looked up by the Frame's Id. The pan handler carries state between
 * gesture phases in fields: the start height is captured on Started, the drag direction on each
 * Running update, and both are read on Completed to pick the snap target. Dropoff selection either
 * goes straight into PerformDropoffSearchResults or, when address confirmation is on, waits for
 * ConfirmPUDOCommand to run it with the view model's dropoff address.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;

using BeltaFen.Core.Extensions;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels;
using BeltaFen.Core.Services.General;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using BeltaFen.Core.Contracts.Services.General;

namespace BeltaFen.Core.Views
{
    public partial class HomeView : ContentPage
    {
        /// <summary>
        /// Handles pan gestures on any drawer Frame registered in DrawerPanningSettings; the sender
        /// must be such a Frame, since both the cast result and the dictionary lookup are used
        /// without checks. The drawer's width and X are read once and kept on every resize, so only
        /// the height proportion changes.
        /// </summary>
        void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {

            var panningFrame = sender as Frame;
            var panningSettings = DrawerPanningSettings[panningFrame.Id];
            var layoutWidth = AbsoluteLayout.GetLayoutBounds(panningFrame).Width;
            var layoutX = AbsoluteLayout.GetLayoutBounds(panningFrame).X;
            displayInfo = displayInfo;
            // The parent layout's height is cached on the first pan and reused afterwards, so drag
            // distances in pixels are converted against that first measured height.
            layoutHeight = layoutHeight ?? ((sender as Frame).Parent as AbsoluteLayout).Height;

            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    // Remember the height proportion at the start of the drag; Running adds the
                    // drag to it and Completed compares it with the minimum and maximum to decide
                    // where to snap.
                    layoutBoundsHeight = AbsoluteLayout.GetLayoutBounds(sender as Frame).Height;
                    break;

                case GestureStatus.Running:
                    // Negative TotalY means the finger moved up, recorded as direction 1. The last
                    // Running update decides the direction used on Completed, and a gesture
                    // without any Running update leaves the value from the previous gesture.
                    direction = e.TotalY < 0 ? 1 : -1;
                    // Converts the drag into a height proportion. Example: a start of 0.5, a
                    // parent height of 800 and TotalY of -160 give 0.5 + 160/800 = 0.7.
                    double layoutProp = (layoutBoundsHeight + (-e.TotalY / layoutHeight.Value));

                    // Both bounds are strict, so a proportion equal to the middle value, or
                    // outside the minimum-to-maximum range, leaves the drawer where the last
                    // accepted update put it.
                    if (layoutProp > panningSettings.LayoutPropHeightMid & layoutProp < panningSettings.LayoutPropHeightMax)
                    {
                        AbsoluteLayout.SetLayoutBounds(panningFrame, new Rectangle(layoutX, 1, layoutWidth, layoutProp));

                        if (direction > 0)
                        {
                            // Above 0.75 the results fade in linearly and reach full opacity at
                            // 1.0: a proportion of 0.85 gives (0.85 - 0.75) * 4 = 0.4. In the
                            // upper band this fade runs only while dragging upward.
                            DestinationSearchResults.IsVisible = (layoutProp > 0.75d);
                            DestinationSearchResults.Opacity = (layoutProp > 0.75d) ? (layoutProp - 0.75d) * 4d : 0d;
                            if (panningFrame.Id == OrderStatusDrawer.Id)
                            {
                                OrderStatusExtraInfo.Opacity = (layoutProp > 0.75d) ? (layoutProp - 0.75d) * 4d : 0d;
                            }
                        }

                        // The separator follows the same 0.75 fade in either direction.
                        AddressSepatator.IsVisible = (layoutProp > 0.75d);
                        AddressSepatator.Opacity = (layoutProp > 0.75d) ? (layoutProp - 0.75d) * 4d : 0d;
                    }
                    else if (layoutProp > panningSettings.LayoutPropHeightMin & layoutProp < panningSettings.LayoutPropHeightMid)
                    {
                        // In the lower band the results and separator fades run in both
                        // directions, so dragging down here hides them again.
                        AbsoluteLayout.SetLayoutBounds(panningFrame, new Rectangle(layoutX, 1, layoutWidth, layoutProp));
                        DestinationSearchResults.IsVisible = (layoutProp > 0.75d);
                        DestinationSearchResults.Opacity = (layoutProp > 0.75d) ? (layoutProp - 0.75d) * 4d : 0d;

                        AddressSepatator.IsVisible = (layoutProp > 0.75d);
                        AddressSepatator.Opacity = (layoutProp > 0.75d) ? (layoutProp - 0.75d) * 4d : 0d;

                        if (panningFrame.Id == OrderStatusDrawer.Id)
                        {
                            OrderStatusExtraInfo.Opacity = (layoutProp > 0.75d) ? (layoutProp - 0.75d) * 4d : 0d;
                        }
                    }
                    break;

                case GestureStatus.Completed:
                    // The height actually reached, which is the last accepted Running value,
                    // decides the snap target together with the start height and direction.
                    var h = AbsoluteLayout.GetLayoutBounds(sender as Frame).Height;

                    // Upward release. From the minimum, stopping at or below the middle (within
                    // 0.1) snaps to the middle in portrait and to the maximum in landscape, and
                    // stopping higher snaps to the maximum. From any other start it snaps to the
                    // maximum.
                    if (direction > 0)
                    {
                        if (layoutBoundsHeight.NearlyEqual(panningSettings.LayoutPropHeightMin))
                        {
                            // Example with a middle of 0.5: releasing at 0.45 snaps to the middle
                            // in portrait, while releasing at 0.65 lies more than 0.1 above the
                            // middle and snaps to the maximum.
                            if (h.NearlyEqual(panningSettings.LayoutPropHeightMid, 0.1) || h < panningSettings.LayoutPropHeightMid)
                            {
                                if (displayInfo.Orientation == DisplayOrientation.Portrait)
                                {
                                    new Animation(
                                        (v) => AbsoluteLayout.SetLayoutBounds(panningFrame, new Rectangle(layoutX, 1, layoutWidth, v)),
                                        h, panningSettings.LayoutPropHeightMid).Commit(panningFrame, "SimpleAnimation", 16, 250);
                                }
                                else
                                {
                                    new Animation(
                                       (v) => AbsoluteLayout.SetLayoutBounds(panningFrame, new Rectangle(layoutX, 1, layoutWidth, v)),
                                       h, panningSettings.LayoutPropHeightMax).Commit(panningFrame, "SimpleAnimation", 16, 250); ;
                                }
                            }
                            else
                            {
                                new Animation(
                                   (v) => AbsoluteLayout.SetLayoutBounds(panningFrame, new Rectangle(layoutX, 1, layoutWidth, v)),
                                   h, panningSettings.LayoutPropHeightMax).Commit(panningFrame, "SimpleAnimation", 16, 250); ;
                            }


                        }
                        else
                        {
                            new Animation(
                               (v) => AbsoluteLayout.SetLayoutBounds(panningFrame, new Rectangle(layoutX, 1, layoutWidth, v)),
                               h, panningSettings.LayoutPropHeightMax).Commit(panningFrame, "SimpleAnimation", 16, 250);
                        }
                        // After any upward release the results and separator are shown fully and
                        // the skip button is hidden.
                        DestinationSearchResults.Opacity = 1d;
                        DestinationSearchResults.IsVisible = true;

                        AddressSkipButton.Opacity = 0d;
                        AddressSkipButton.IsVisible = false;

                        if (panningFrame.Id == OrderStatusDrawer.Id)
                        {
                            OrderStatusExtraInfo.Opacity = 1d;

                            // For the order status drawer a one-shot timer collapses it back to
                            // its minimum 20 seconds later. The current height is read again when
                            // the timer fires, and nothing is animated if the drawer already sits
                            // at the minimum.
                            Device.StartTimer(TimeSpan.FromSeconds(20), () =>
                            {
                                var heightOrderStatusDraw = AbsoluteLayout.GetLayoutBounds(OrderStatusDrawer).Height;
                                var orderStatusPanningSettings = DrawerPanningSettings[OrderStatusDrawer.Id];

                                // The animation targets panningFrame, which in this branch is the
                                // order status drawer, while the start and end heights come from
                                // that drawer's own current bounds and settings.
                                var animation = new Animation((v) => AbsoluteLayout.SetLayoutBounds(panningFrame,
                                             new Rectangle(layoutX, 1, layoutWidth, v)),
                                             heightOrderStatusDraw, orderStatusPanningSettings.LayoutPropHeightMin);

                                if (!heightOrderStatusDraw.NearlyEqual(orderStatusPanningSettings.LayoutPropHeightMin))
                                {
                                    animation.Commit(panningFrame, "SimpleAnimation", 16, 250, Easing.Linear);
                                    OrderStatusExtraInfo.FadeTo(0, 250);
                                }

                                return false; // True = Repeat again, False = Stop the timer
                            });
                        }

                        AddressSepatator.Opacity = 1d;
                        AddressSepatator.IsVisible = true;
                        // Leaves the switch here, so the focus change and skip button update after
                        // the downward branch do not run for upward releases.
                        break;
                    }
                    else
                    {
                        // Downward release. From the maximum, stopping at or above the middle
                        // (within 0.1) snaps to the middle in portrait and to the minimum in
                        // landscape, and stopping lower snaps to the minimum. From any other start
                        // it snaps to the minimum.
                        if (layoutBoundsHeight.NearlyEqual(panningSettings.LayoutPropHeightMax))
                        {
                            if (h.NearlyEqual(panningSettings.LayoutPropHeightMid, 0.1) || h > panningSettings.LayoutPropHeightMid)
                            {
                                if (displayInfo.Orientation == DisplayOrientation.Portrait)
                                {
                                    new Animation(
                                        (v) => AbsoluteLayout.SetLayoutBounds(panningFrame, new Rectangle(layoutX, 1, layoutWidth, v)),
                                        h, panningSettings.LayoutPropHeightMid).Commit(panningFrame, "SimpleAnimation", 16, 250);

                                    // Resting at the middle in portrait hides the cancel button,
                                    // shows the results and separator, and hides the order status
                                    // extra info.
                                    AddressCancelButton.Opacity = 0d;
                                    AddressCancelButton.IsVisible = false;

                                    // The skip button is shown here only when the
                                    // DestinationIsRequired setting is false.
                                    if (!_systemSettingsDataService.GetSettingValue<bool>(SettingsKey.DestinationIsRequired.ToString()))
                                    {
                                        AddressSkipButton.IsVisible = true;
                                        AddressSkipButton.Opacity = 1d;

                                    }
                                    DestinationSearchResults.Opacity = 1d;
                                    DestinationSearchResults.IsVisible = true;

                                    if (panningFrame.Id == OrderStatusDrawer.Id)
                                    {
                                        OrderStatusExtraInfo.Opacity = 0d;
                                    }

                                    AddressSepatator.Opacity = 1d;
                                    AddressSepatator.IsVisible = true;
                                }
                                else
                                {
                                    new Animation(
                                       (v) => AbsoluteLayout.SetLayoutBounds(panningFrame, new Rectangle(layoutX, 1, layoutWidth, v)),
                                       h, panningSettings.LayoutPropHeightMin).Commit(panningFrame, "SimpleAnimation", 16, 250);
                                    // Collapsing to the minimum hides the results and separator at
                                    // once instead of fading them, while the drawer height still
                                    // animates over 250 ms.
                                    DestinationSearchResults.IsVisible = false;

                                    if (panningFrame.Id == OrderStatusDrawer.Id)
                                    {
                                        OrderStatusExtraInfo.Opacity = 0d;
                                    }

                                    AddressSepatator.Opacity = 0d;

                                    AddressSepatator.Opacity = 0d;
                                    AddressSepatator.IsVisible = false;
                                }
                            }
                            else
                            {
                                new Animation(
                                    (v) => AbsoluteLayout.SetLayoutBounds(panningFrame, new Rectangle(layoutX, 1, layoutWidth, v)),
                                    h, panningSettings.LayoutPropHeightMin).Commit(panningFrame, "SimpleAnimation", 16, 250);
                                DestinationSearchResults.IsVisible = false;

                                if (panningFrame.Id == OrderStatusDrawer.Id)
                                {
                                    OrderStatusExtraInfo.Opacity = 0d;
                                }

                                AddressSepatator.Opacity = 0d;

                                AddressSepatator.Opacity = 0d;
                                AddressSepatator.IsVisible = false;
                            }
                        }
                        else
                        {
                            new Animation(
                                (v) => AbsoluteLayout.SetLayoutBounds(panningFrame, new Rectangle(layoutX, 1, layoutWidth, v)),
                                h, panningSettings.LayoutPropHeightMin).Commit(panningFrame, "SimpleAnimation", 16, 250);
                            DestinationSearchResults.IsVisible = false;

                            if (panningFrame.Id == OrderStatusDrawer.Id)
                            {
                                OrderStatusExtraInfo.Opacity = 0d;
                            }

                            AddressSepatator.Opacity = 0d;

                            AddressSepatator.Opacity = 0d;
                            AddressSepatator.IsVisible = false;
                        }
                    }

                    // Shared tail for downward releases. The skip button's visibility is then set
                    // from ViewModel.ShowSkip, which replaces whatever the setting check above
                    // chose for this gesture.
                    PoweredByImage.Focus();
                    AddressSkipButton.Opacity = 1d;
                    AddressSkipButton.IsVisible = ViewModel.ShowSkip;
                   
                    break;
            }
        }

        /// <summary>
        /// Runs the step the user confirmed once address confirmation was requested: the skip flow
        /// when skipping the dropoff was chosen, otherwise the dropoff flow with the view model's
        /// dropoff address wrapped as the selected item at index 0. The skip flag is cleared
        /// afterwards in both cases, so the next confirmation starts unselected.
        /// </summary>
        private void ConfirmPUDOCommand(object sender, EventArgs e) 
        {
            if (ViewModel.SkipDOAddressSelected) 
            {
                PerformSkipped(sender, null);
            }
            else 
            {
                PerformDropoffSearchResults(sender, new SelectedItemChangedEventArgs(ViewModel.DropoffAddress, 0));
            }

            ViewModel.SkipDOAddressSelected = false; 
        }

        /// <summary>
        /// Closes the message driver drawer in 500 ms: the first half fades MessageDriver out, and
        /// the second half shrinks the drawer from 0.21 to 0.
        /// </summary>
        private void CancelMessageDriver_Clicked(object sender, EventArgs e)
        {
            var animationCancel = new Animation();

            Animation animationFrameBounds = new Animation(
                (v) => AbsoluteLayout.SetLayoutBounds(MessageDriverDrawer, new Rectangle(0, 0, 1, v)),
                0.21, 0);
             
            // Child ranges are fractions of the 500 ms run, so 0.5 to 1 is the last 250 ms.
            animationCancel.Add(0.5, 1, animationFrameBounds);
            animationCancel.Add(0, 0.5, new Animation((v) => MessageDriver.Opacity = v, 1, 0));

            animationCancel.Commit(this, "ChildAnimations", 16, 500, easing: Easing.Linear);
        }

        /// <summary>
        /// Toggles the message driver drawer and treats an exact height of 0 as closed. Opening
        /// grows the drawer first and then fades MessageDriver in, while closing fades first and
        /// then shrinks.
        /// </summary>
        void MessageDriver_Clicked(object sender, EventArgs e)
        {
            var messageDriverBounds = AbsoluteLayout.GetLayoutBounds(MessageDriverDrawer);

            if (messageDriverBounds.Height == 0)
            {
                Animation animation = new Animation();
                double animationMaxHeight = 0.21;

                // Target height: 0.21 on iOS, otherwise 0.24 at a display density up to 2.75 and
                // 0.35 above it. The top device offset is then added; for example, a density of
                // 3.0 with an offset of 0.05 opens to 0.40.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    animationMaxHeight = 0.21;
                }
                else if (DeviceDisplay.MainDisplayInfo.Density <= 2.75)
                {
                    animationMaxHeight = 0.24;
                }
                else
                {
                    animationMaxHeight = 0.35;
                }

                Animation animationFrameBounds = new Animation(
                        (v) => AbsoluteLayout.SetLayoutBounds(MessageDriverDrawer, new Rectangle(0, 0, 1, v)),
                        0, animationMaxHeight + _topDeviceOffset);


                animation.Add(0, 0.5, animationFrameBounds);
                animation.Add(0.5, 1, new Animation((v) => MessageDriver.Opacity = v, 0, 1));


                animation.Commit(this, "ChildAnimations", 16, 500, easing: Easing.Linear);

            }
            else
            {
                var animationCancel = new Animation();

                // Closing animates from 0.21 plus the top offset down to 0, with the fade-out in
                // the first half.
                Animation animationFrameBounds = new Animation(
                    (v) => AbsoluteLayout.SetLayoutBounds(MessageDriverDrawer, new Rectangle(0, 0, 1, v)),
                    0.21 + _topDeviceOffset, 0);

                animationCancel.Add(0.5, 1, animationFrameBounds);
                animationCancel.Add(0, 0.5, new Animation((v) => MessageDriver.Opacity = v, 1, 0));

                animationCancel.Commit(this, "ChildAnimations", 16, 500, easing: Easing.Linear);
            }
        }

        private void UpdateFromChange_Clicked(object sender, EventArgs e)
        {
            // Collapses the change-address drawer from 0.9 to 0 and, at the same time, fades the
            // vehicle drawer back to opacityValue, both over 250 ms.
            new Animation(
              (v) => AbsoluteLayout.SetLayoutBounds(ChangeAddressDrawer, new Rectangle(1, 1, 1, v)),
              0.9, 0).Commit(ChangeAddressDrawer, "SimpleAnimation", 16, 250);

            VehicleDrawer.FadeTo(opacityValue, 250);
        }

        /// <summary>
        /// The ConfirmAddresses setting is read on every selection and kept in
        /// isConfirmedAddresses. When it is on, only the confirmation prompt is shown and the
        /// selected item is not passed on; ConfirmPUDOCommand later runs the dropoff flow with
        /// ViewModel.DropoffAddress.
        /// </summary>
        private async void DropoffSearchResults_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            isConfirmedAddresses = await _systemSettingsDataService.GetSettingValueAsync<bool>(SettingsKey.ConfirmAddresses.ToString());

            if (isConfirmedAddresses)
            {
                ViewModel.ShowConfirmPUDO = true;
            }
            else 
            {
                PerformDropoffSearchResults(sender, e);
            }
        }

        /// <summary>
        /// Moves from the address drawer to the vehicle drawer once a dropoff is chosen. A null
        /// selection is ignored.
        /// </summary>
        void PerformDropoffSearchResults(object sender, SelectedItemChangedEventArgs e) 
        {
            if (e.SelectedItem == null)
            {
                return;
            }

            DropoffAddressCancel_Click(null, null);
            // Hides the keyboard through the platform helper when one is registered; the
            // null-conditional call does nothing otherwise.
            DependencyService.Get<IKeyboardHelper>()?.HideKeyboard();


            var vehiclePanningSettings = DrawerPanningSettings[VehicleDrawer.Id];
            var animation = new Animation();

            // The transition into the vehicle drawer at its middle height comes back through the
            // out parameter, and the fades below are added as children of that same animation.
            PrepareDrawerAnnimations(AddressDrawer, VehicleDrawer, vehiclePanningSettings.LayoutPropHeightMid, out animation);

            // The start info card fades out during the first 500 ms of the 1000 ms run.
            animation.Add(0, 0.5, new Animation((v) => StartInfoCard.Opacity = v,
                           opacityValue, 0));
            // A service client whose service has no sub-vehicle types goes straight to the
            // selected vehicle type view; otherwise the vehicle list is shown. Visibility changes
            // only in the finished callback, after the fades end.
            if (ViewModel.IsServiceClient && !ViewModel.SelectedService.SubVehicleTypes.Any())
            {
                animation.Add(0.5, 1, new Animation((v) => SelectedVehicleType.Opacity = v, 0, 1));
                // Fades from the list's current opacity, so a list that is already hidden does not
                // jump to full opacity before fading.
                animation.Add(0.5, 1, new Animation((v) => VehicleList.Opacity = v, VehicleList.Opacity, 0));
                animation.Commit(this, "ChildAnimations", 16,  1000, null, async (arg1, arg2) =>
                {
                    VehicleList.IsVisible = false;
                    SelectedVehicleType.IsVisible = true;

                }, null);
            }
            else 
            {
                animation.Add(0.5, 1, new Animation((v) => SelectedVehicleType.Opacity = v, SelectedVehicleType.Opacity, 0));
                animation.Add(0.5, 1, new Animation((v) => VehicleList.Opacity = v, 0, 1));

                animation.Commit(this, "ChildAnimations", 16,  1000, null, async (arg1, arg2) =>
                {

                    VehicleList.IsVisible = true;
                    SelectedVehicleType.IsVisible = false;
                    StartPinImage.IsVisible = false;
                }, null);
            }

            // The map is reset to fill the whole layout, and the address type is switched to
            // ChangePickup.
            AbsoluteLayout.SetLayoutBounds(map, new Rectangle(0, 0, 1, 1));
            ViewModel.AddressType = OrderAddressType.ChangePickup;
            StartPinImage.FadeTo(0, 250);
            StartPinImage.IsVisible = false;
        }

        /// <summary>
        /// Slides the change-address drawer from its maximum height to 0 over 750 ms and restores
        /// the vehicle drawer's opacity; the address type is set to ChangePickup here as well.
        /// </summary>
        private void ChangeAddressCancel_Clicked(object sender, EventArgs e)
        {
            var changeAddressPanningSettings = DrawerPanningSettings[ChangeAddressDrawer.Id];
            ViewModel.AddressType = OrderAddressType.ChangePickup;

            new Animation(
                (v) => AbsoluteLayout.SetLayoutBounds(ChangeAddressDrawer, new Rectangle(1, 1, 1, v)),
                changeAddressPanningSettings.LayoutPropHeightMax, 0)
                .Commit(ChangeAddressDrawer, "SimpleAnimation", 16, 750, easing: Easing.CubicOut);


            VehicleDrawer.FadeTo(opacityValue, 250);
        }

        /// <summary>
        /// Opens the change-address drawer from 0 to its maximum and focuses ChangeFromText only
        /// when the animation finishes, so focus lands on a field that is already fully shown.
        /// </summary>
        private void MyLocation_Clicked(object sender, EventArgs e)
        {
            var changeAddressPanningSettings = DrawerPanningSettings[ChangeAddressDrawer.Id];

            new Animation(
              (v) => AbsoluteLayout.SetLayoutBounds(ChangeAddressDrawer, new Rectangle(1, 1, 1, v)),
              0, changeAddressPanningSettings.LayoutPropHeightMax).Commit(ChangeAddressDrawer, "SimpleAnimation", 16, 750, easing: Easing.CubicOut,
                  finished: (arg1, arg2) =>
                  {
                      ChangeFromText.Focus();
                  });

            ViewModel.AddressType = OrderAddressType.ChangePickup;
        }

        /// <summary>
        /// Goes back from vehicle choice to address entry, the reverse of
        /// PerformDropoffSearchResults. UserConfirmedPUDO is cleared before anything else, even if
        /// the animation setup later throws.
        /// </summary>
        private void VehicleCancelled_Clicked(object sender, EventArgs e)
        {
            ViewModel.UserConfirmedPUDO = false;

            try
            {
                var animation = new Animation();
                var panningSettings = DrawerPanningSettings[AddressDrawer.Id];

                // The results are made visible before their fade so that the fade from
                // opacityValue to 0, between 50% and 75% of the run, can be seen.
                DestinationSearchResults.IsVisible = true;
                // Service clients get no address drawer back, and other users get it shown again;
                // the map fills the layout in both cases.
                if (ViewModel.IsServiceClient)
                {
                    AbsoluteLayout.SetLayoutBounds(map, new Rectangle(0, 0, 1, 1));
                    AddressDrawer.IsVisible = false;
                }
                else
                {
                    AbsoluteLayout.SetLayoutBounds(map, new Rectangle(0, 0, 1, 1));
                    AddressDrawer.IsVisible = true;
                }

                StartInfoCard.IsVisible = true;

                // The transition from the vehicle drawer back to the address drawer, at the
                // address drawer's minimum height, is returned through the out parameter.
                PrepareDrawerAnnimations(VehicleDrawer, AddressDrawer, panningSettings.LayoutPropHeightMin, out animation);

                animation.Add(0.5, 0.75, new Animation((val) => DestinationSearchResults.Opacity = val,
                    opacityValue, 0));

                animation.Add(0.5, 1, new Animation((v) => SelectedVehicleType.Opacity = v, 1, 0));

                // When the 1000 ms run ends, the list comes back and the selected type is hidden.
                // Service clients get the service selection faded and moved back to its origin,
                // and other users get the start pin shown and faded in.
                animation.Commit(this, "ChildAnimations", 16, 1000, null, async (arg1, arg2) =>
                {
                    VehicleList.IsVisible = true;
                    SelectedVehicleType.IsVisible = false;

                    StartPinImage.IsVisible = !ViewModel.IsServiceClient;

                    if (ViewModel.IsServiceClient)
                    {
                        ServiceSelection.FadeTo(opacityValue, 250);
                        ServiceSelection.TranslateTo(0, 0, 250);
                    }
                    else
                    {
                        StartPinImage.FadeTo(1, 250);
                    }
                }, null);

                // The map is recentred right away, while the drawer animation is still running.
                CenterMapOnUser();

            }
            catch (Exception ex)
            {
                // Any exception raised while setting up the transition is written to the console
                // and not rethrown.
                Console.WriteLine(ex.Message);


                Console.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles a vehicle choice. The sender must be a Button, since the cast throws otherwise,
        /// and a null selection is ignored.
        /// </summary>
        public async void VehicleList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }

            var selectedButton = (Button)sender;
      
            // The tapped button is faded out in 5 ms and awaited before the rest runs, so it is
            // hidden when the drawer starts to move.
            await Task.WhenAll(
                selectedButton.FadeTo(0, 5, Easing.CubicInOut));

            DependencyService.Get<IKeyboardHelper>()?.HideKeyboard();

            var animation = new Animation();
            SelectedVehicleType.IsVisible = true;

            var vehiclePanningSettings = DrawerPanningSettings[VehicleDrawer.Id];
            // In the 500 ms run the vehicle drawer moves to its middle height and the list fades
            // out during the first half, then the selected vehicle type fades in during the second
            // half.
            var drawerAnimation = CreateDrawerAnimation(VehicleDrawer, vehiclePanningSettings.LayoutPropHeightMid, easing: Easing.Linear);

            animation.Add(0, 0.5, drawerAnimation);
            animation.Add(0, 0.5, new Animation((v) => VehicleList.Opacity = v, 1, 0));
            animation.Add(0.5, 1, new Animation((v) => SelectedVehicleType.Opacity = v, 0, 1));

            // The finished callback hides the list and brings the tapped button back to full
            // opacity and its original position over 250 ms.
            animation.Commit(this, "ChildAnimations", 16,  500, null, (arg1, arg2) =>
            {
                VehicleList.IsVisible = false;
                selectedButton.TranslateTo(0, 0, 250);
                selectedButton.FadeTo(1, 250);
            }, null);

            // The map is reset to fill the whole layout as soon as the animation is committed, not
            // when it ends.
            AbsoluteLayout.SetLayoutBounds(map, new Rectangle(0, 0, 1, 1));
        }
         
    }
         
}
