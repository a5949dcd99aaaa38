/*
 * Code-behind for the main map page: it positions, shows and animates the overlay panels (service
 * selection, address and vehicle drawers, info card, pin, estimate bubble) over a map and passes
 * the rider's choices into the ViewModel. SetupScreenByDevice picks per-device offsets and
 * positions, and SetupDrawerSettings turns those offsets into drawer heights stored under each
 * drawer's Id. The drawer transitions built by CreateDrawerAnimation and PrepareDrawerAnnimations
 * read those stored heights. Choosing a service selects a vehicle and may set a destination, which
 * then reveals the start card and pin. CenterMapOnUser places the map on the user or the company
 * point, with a span of 360 / 2^zoom degrees.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BeltaFen.Core.Contracts.Services.General;
using Plugin.Connectivity;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Controls;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;
using BeltaFen.Core.Services.Data;
using BeltaFen.Core.ViewModels;
using BeltaFen.Core.Services.General;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;
using System.Timers;
using System.Threading.Tasks;
using System.Reactive.Linq;
using Plugin.Messaging;
using Plugin.LocalNotifications;
using Device = Xamarin.Forms.Device;
using Page = Xamarin.Forms.Page;
using System.Runtime.CompilerServices;
using Button = Xamarin.Forms.Button;
using DateTimePickerArgs = BeltaFen.Core.Controls.DateTimePickerArgs;

namespace BeltaFen.Core.Views
{
    public partial class HomeView : ContentPage
    {

        /// <summary>
        /// Pinch handler that zooms the map around the pickup address. Only Started and Running do
        /// any work; Completed and Canceled leave the map where the last Running step put it.
        /// </summary>
        private void OnPinch(object sender, PinchEventArgs e)
        {

            switch (e.Status)
            {
                //The pinch has begun.
                case GestureStatus.Started:
                    // StartScale holds the latitude span at pinch start; the Running step zooms
                    // from it.
                    StartScale = map.VisibleRegion.LatitudeDegrees;
                    AnchorX = map.VisibleRegion.LatitudeDegrees;
                    AnchorY = map.VisibleRegion.LongitudeDegrees;
                    break;
                //The user is changing the pinch.
                case GestureStatus.Running:
                    // The span at pinch start, as a zoom level, moves by the pinch delta; the new
                    // span comes from that level. At zoom 10 a span is 360 / 2^10, about 0.35
                    // degrees. The page itself is never scaled.
                    double zoom = Math.Log(360 / StartScale, 2) + (e.Scale - 1);
                    double span = 360 / Math.Pow(2, zoom);
                    // MoveToRegion touches the map view, so it is queued on the UI thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                       // The new region is centred on the pickup address rather than on the pinch
                       // point. It uses the same span for latitude and longitude.
                       map.MoveToRegion(new MapSpan(new Position(ViewModel.PickupAddress.Latitude, ViewModel.PickupAddress.Longitude), span, span));
                    });
                    break;

                //The pinch is complete.
                case GestureStatus.Completed:
                    break;

                //The pinch requires cancelling.
                case GestureStatus.Canceled:
                    break;
            }
        }

        private void Map_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
        }

        #region lifecycle

        /// <summary>
        /// Each time the page appears it rebuilds the overlay state. Service clients get a
        /// full-screen map with the service selection faded in. Other users get the start info card
        /// instead.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (ViewModel.IsServiceClient)
            {
                // The proportional rectangle (0, 0, 1, 1) makes the map fill the whole
                // AbsoluteLayout.
                AbsoluteLayout.SetLayoutBounds(map, new Rectangle(0, 0, 1, 1));
                AddressDrawer.IsVisible = false;
                // FadeTo and TranslateTo are not awaited here, so the fade and the slide run at
                // the same time. TranslateTo(0, 0) undoes the -2000 offset that OnDisappearing
                // applies.
                ServiceSelection.FadeTo(opacityValue, 250);
                ServiceSelection.TranslateTo(0, 0, 250);
                StartPinImage.IsVisible = false;
            }
            else
            {
                StartInfoCard.IsVisible = true;
            }
            MenuButton.FadeTo(1, 500);
            LocateButton.IsVisible = false;
            // The map's tutorial shows until the rider dismisses it (TutorialPage remembers that).
            if (!AppContainer.Resolve<ISettingsService>().GetItem(ScreenType.MainMap))
                DependencyService.Get<ITutorialPageService>()?.ShowTutorialPage(ScreenType.MainMap);
        }

        /// <summary>
        /// Unregisters the view-model's messages while the page is hidden. For service clients it
        /// also slides the selection panel up and out.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel.UnregisterMessages();
            if (ViewModel.IsServiceClient)
            {
                ServiceSelection.FadeTo(0, 250);
                // Moves the panel 2000 units above its place so it is off-screen until OnAppearing
                // slides it back to 0.
                ServiceSelection.TranslateTo(0, -2000, 250);
            }

            MenuButton.FadeTo(0, 250);
        }

        #endregion

        /// <summary>
        /// Chooses the next overlay after an order: the service selection if the ViewModel asks for
        /// it, otherwise the address drawer.
        /// </summary>
        void OnOrderComplete()
        {
            if (ViewModel.ShowServiceSelection)
            {
                AbsoluteLayout.SetLayoutBounds(map, new Rectangle(0, 0, 1, 1));
                AddressDrawer.FadeTo(0, 250);
                AddressDrawer.IsVisible = false;
                ServiceSelection.FadeTo(opacityValue, 250);
                // This slide takes 2000 ms with CubicInOut easing, much slower than the 250 ms
                // fade that runs beside it.
                ServiceSelection.TranslateTo(0, 0, 2000, Easing.CubicInOut);
            }
            else
            {
                AddressDrawer.IsVisible = true;
                AddressDrawer.FadeTo(opacityValue, 250);
            }
        }

        /// <summary>
        /// Opens the vehicle drawer to its stored maximum height (0.85 from SetupDrawerSettings)
        /// over 500 ms, at a 16 ms frame interval. DrawerPanningSettings must already hold an entry
        /// for VehicleDrawer.Id, so SetupDrawerSettings has to run before this handler fires.
        /// </summary>
        void NotesFocused(object sender, FocusEventArgs e)
        {
            FramePanningSettings vehicleDrawerSettings = DrawerPanningSettings[VehicleDrawer.Id];
            Animation parentAnimation = new Animation();
            var openDrawerAnimation = CreateDrawerAnimation(VehicleDrawer, vehicleDrawerSettings.LayoutPropHeightMax);

            parentAnimation.Add(0, 1, openDrawerAnimation);

            parentAnimation.Commit(AddressDrawer, "SimpleAnimation", 16, 500, Easing.Linear);
        }


        void NotesChanged(object sender, TextChangedEventArgs e)
        {
            // Only shows the count, for example "12 of 128"; this handler does not limit the text
            // length.
            var length = Notes.Text.Length;
            NotesLength.Text = $"{length} of 128";
        }




        void PckDate_DTChanged(object sender, DateTimePickerArgs e)
        {
            // Copies the date chosen in the picker into the ViewModel's pickup date.
            ViewModel.PickupDate = e.DT;
        }

        /// <summary>
        /// Focusing the picker on the UI thread opens it, so tapping Schedule acts like tapping the
        /// date field.
        /// </summary>
        void Schedule_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
               pckDate.Focus();
            });
        }

        #region helpers

        /// <summary>
        /// Centres the map on the last known location or on the company point. Any exception is
        /// caught and logged. For example, if no location is known, reading user.Latitude throws;
        /// the map does not move and IsShowingUser stays unchanged.
        /// </summary>
        async void CenterMapOnUser()
        {
            System.Console.WriteLine("CenterMapOnUser started");
            try
            {
                // The location query runs on a worker task and this method blocks on Wait() until
                // it ends. Task.Result is then the located value, or null.
                var task = Task.Run(() => Geolocation.GetLastKnownLocationAsync());
                task.Wait();
                var user = task.Result;
                ViewModel.UserLocation = new Location(user.Latitude, user.Longitude);
                ViewModel.ZoomLevel = _systemSettingsDataService.GetSettingValue<int>("InitialZoomLevel");

                // The zoom is capped at 14 before it is turned into a span. Setting 12 gives 360 /
                // 4096, about 0.088 degrees. Setting 16 is capped to 14 and gives about 0.022
                // degrees.
                int latlongzoom = Math.Min(ViewModel.ZoomLevel, 14);
                double latlongdegrees = 360 / Math.Pow(2, latlongzoom);
                // Must finish before the test below, because it loads the company coordinates and
                // UseCompanyOverUserLocation that the test reads.
                await ViewModel.GetCompanyCenterMapPoint();
                if (ViewModel.UseCompanyOverUserLocation && centerOnUseriOS==false)
                {
                    // On Android the map is moved straight from this method. On other platforms
                    // the move is queued on the UI thread.
                    if (Device.RuntimePlatform.Equals("Android"))
                    {
                        CenterMapOnCompany(latlongdegrees);
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            CenterMapOnCompany(latlongdegrees);
                        });
                    }
                }
                else
                {
                    if (Device.RuntimePlatform.Equals("Android"))
                    {
                        map.MoveToRegion(new MapSpan(new Position(user.Latitude, user.Longitude), latlongdegrees, latlongdegrees));
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            map.MoveToRegion(new MapSpan(new Position(user.Latitude, user.Longitude), latlongdegrees, latlongdegrees));   
                        });
                    }
                }
                map.IsShowingUser = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
            System.Console.WriteLine("CenterMapOnUser ended");
        }

        /// <summary>
        /// Copies the company coordinates into UserLocation, so later code that reads UserLocation
        /// sees the company point. It then shows a prompt in place of a looked-up pickup address.
        /// </summary>
        private void CenterMapOnCompany(double latlongdegrees)
        {
            ViewModel.UserLocation.Latitude = ViewModel.CompanyLatitude;
            ViewModel.UserLocation.Longitude = ViewModel.CompanyLongitude;
            map.MoveToRegion(new MapSpan(new Position(ViewModel.CompanyLatitude, ViewModel.CompanyLongitude), latlongdegrees, latlongdegrees));
            ViewModel.PickupAddressText = "Tap or move pin to search";
        }

        /// <summary>
        /// Sets per-device layout values: drawer offsets, pin position, estimate bubble coordinates
        /// and a few font sizes. SetupDrawerSettings reads _bottomDeviceOffset and
        /// _bottomDeviceOffsetForSatusDetail, so the drawer heights it stores depend on this method
        /// having run first.
        /// </summary>
        private void SetupScreenByDevice()
        {
            var deviceModel = DependencyService.Get<IDeviceInfo>()?.DeviceModelName();
            var displayInfo = DeviceDisplay.MainDisplayInfo;

            double estTopOffset = DeviceInfo.Platform == DevicePlatform.iOS ? 0.39:0.39;
            double prefHeight = AbsoluteLayout.GetLayoutBounds(StartInfoCard).Height;
            double pinX = 0.5;
            double pinY = 0.45;
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // Removing the " Simulator" suffix lets a simulator match the same case as the
                // hardware model it imitates.
                var deviceName = deviceModel.Replace(" Simulator", "");

                // Models not listed fall to default. They keep the starting pin position (0.5,
                // 0.45) and whatever bubble coordinates and offsets the fields already hold.
                switch (deviceName)
                {
                    case "iPad Pro 12.9-inch (3rd generation)":
                    case "iPad Pro 12.9-inch (2nd generation)":
                    case "iPad Pro 12.9-inch (4th generation Wi-Fi + Cellular)":
                        estimateBubbleDownX = 610;
                        estimateBubbleDownY = 450;
                        estimateBubbleUpX = 610;
                        estimateBubbleUpY = 370;

                        pinX = 0.5;
                        pinY = 0.435;
                        break;
                    case "iPhone XS":
                    case "iPhone XS Plus":
                        _bottomDeviceOffset = 0.08;
                        _topDeviceOffset = 0.05;
                        pinX = 0.5;
                        pinY = 0.46;
                        estimateBubbleDownX = 285;
                        estimateBubbleDownY = 235;
                        estimateBubbleUpX = 285;
                        estimateBubbleUpY = 150;
                        break;
                    case "iPhone X":
                    case "iPhone Xr":
                        _bottomDeviceOffset = 0.08;
                        _topDeviceOffset = 0.05;
                        break;
                    case "iPhone 6":
                    case "iPhone 6s":
                    case "iPhone 7":
                    case "iPhone 8":
                    case "iPhone 6 Plus":
                    case "iPhone 6s Plus":
                    case "iPhone 7 Plus":
                    case "iPhone 8 Plus":
                    case "iPhone12,8":
                        estTopOffset = 0.34;
                        _bottomDeviceOffset = OVERSHOOT;
                        _topDeviceOffset = 0.1;
                        OrderStatusText.FontSize = 16;
                        DistanceFromUser.FontSize = 16;
                        estimateBubbleDownX = 285;
                        estimateBubbleDownY = 145;
                        estimateBubbleUpX = 285;
                        estimateBubbleUpY = 75;
                        break;
                    case "iPhone SE":
                    case "iPhone 5s":
                        estTopOffset = 0.34;
                        _bottomDeviceOffset = 0.2;
                        _bottomDeviceOffsetForSatusDetail = 0.04;
                        _topDeviceOffset = 0.1;
                        OrderStatusText.FontSize = 14;
                        DistanceFromUser.FontSize = 14;
                        ConfirmButton.FontSize = 12;
                        estimateBubbleDownX = 275;
                        estimateBubbleDownY = 90;
                        estimateBubbleUpX = 275;
                        estimateBubbleUpY = 40;
                        break;
                    default:
                        estTopOffset = 0.39;
                        break;
                }
                EstimateBubble.HasShadow = false;
                // Width / Density turns the screen width from pixels into layout units. For
                // example, 1080 px at density 3 gives a 360-unit-wide button row.
                AbsoluteLayout.SetLayoutBounds(ButtonRow, new Rectangle(0.03, 0.06, displayInfo.Width / displayInfo.Density, 50));
                AbsoluteLayout.SetLayoutBounds(ScheduleCount, new Rectangle(0.1, 0.035, 25, 25));
            }
            else if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                estTopOffset = 0.37;
                AbsoluteLayout.SetLayoutBounds(ButtonRow, new Rectangle(0.03, 0.018, displayInfo.Width / displayInfo.Density, 50));
                _bottomDeviceOffset = landscapeHeightOffset;

                _bottomDeviceOffsetForSatusDetail = 0.1;
                AbsoluteLayout.SetLayoutBounds(ScheduleCount, new Rectangle(OVERSHOOT, 0.01, 25, 25));

                // Bubble coordinates are absolute layout units, so a denser screen at or above
                // 2.75 gets smaller values to land in a similar place.
                if (DeviceDisplay.MainDisplayInfo.Density <= 2.75f)
                {
                    estimateBubbleDownX = 295;
                    estimateBubbleDownY = 195;
                    estimateBubbleUpX = 285;
                    estimateBubbleUpY = 120;
                }
                else
                {
                    estimateBubbleDownX = 275;
                    estimateBubbleDownY = 165;
                    estimateBubbleUpX = 275;
                    estimateBubbleUpY = 85;
                }
                
            }
            // The estimate bubble always starts in its lower position, using the coordinates
            // chosen above.
            MoveEstimateBubbleDown(estimateBubbleDownX, estimateBubbleDownY);                

            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // With PositionProportional, the X and Y values are fractions of the layout while
                // width and height stay absolute. The card is 280 units wide and centred at X =
                // 0.5, and its top sits at estTopOffset.
                AbsoluteLayout.SetLayoutBounds(StartInfoCard, new Rectangle(0.5, estTopOffset, 280, prefHeight));
                AbsoluteLayout.SetLayoutFlags(StartInfoCard, AbsoluteLayoutFlags.PositionProportional);
                // The pickup triangle is 36 x 23 units, placed at the per-device (pinX, pinY)
                // fractions of the layout.
                AbsoluteLayout.SetLayoutBounds(PickupTriangle, new Rectangle(pinX, pinY, 36, 23));
                AbsoluteLayout.SetLayoutFlags(PickupTriangle, AbsoluteLayoutFlags.PositionProportional);
                return;
            }
            AbsoluteLayout.SetLayoutBounds(StartInfoCard, new Rectangle(0.5, estTopOffset, 280, prefHeight));
            AbsoluteLayout.SetLayoutFlags(StartInfoCard, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(PickupTriangle, new Rectangle(pinX, pinY, 36, 23));
            AbsoluteLayout.SetLayoutFlags(PickupTriangle, AbsoluteLayoutFlags.PositionProportional);
        }

        /// <summary>
        /// Places the 80 x 80 bubble at absolute (x, y). Flags None means all four bounds are in
        /// layout units, not fractions.
        /// </summary>
        void MoveEstimateBubbleUp(int x, int y)
        {
            AbsoluteLayout.SetLayoutBounds(this.EstimateBubble, new Rectangle(x, y, 80, 80));
            AbsoluteLayout.SetLayoutFlags(EstimateBubble, AbsoluteLayoutFlags.None);
        }

        void MoveEstimateBubbleDown(int x, int y)
        {
            AbsoluteLayout.SetLayoutBounds(EstimateBubble, new Rectangle(x, y, 80, 80));
            AbsoluteLayout.SetLayoutFlags(this.EstimateBubble, AbsoluteLayoutFlags.None);
        }

        /// <summary>
        /// Registers the height limits for each drawer as fractions of the layout, keyed by the
        /// drawer's Id. Add is called once per Id, so this runs once per page. The later drawer
        /// animations look these entries up by Id.
        /// </summary>
        void SetupDrawerSettings()
        {
            double startDrawerHeight = 0.45;
            double layoutPropHeightMin = 0.17;
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // On iOS the order status drawer's start height goes up from 0.45 to 0.5, and the
                // address drawer's minimum changes too.
                startDrawerHeight = 0.5;
                layoutPropHeightMin = OVERSHOOT;
            }
            DrawerPanningSettings.Add(AddressDrawer.Id,
                new FramePanningSettings()
                {
                    LayoutPropHeightMax = layoutPropHeightMax,
                    LayoutPropHeightMid = layoutPropHeightMid,
                    LayoutPropHeightMin = layoutPropHeightMin,
                    LayoutPropWidthPortrait = 1,
                    LayoutPropWidthLandscape = layoutPropHeightMid,
                    X = 0.05,
                    Y = 1,
                });

            DrawerPanningSettings.Add(VehicleDrawer.Id,
                new FramePanningSettings()
                {
                    LayoutPropHeightMax = 0.85,
                    LayoutPropHeightMid = 0.85,
                    LayoutPropHeightMin = OVERSHOOT,
                    LayoutPropWidthPortrait = 1,
                    LayoutPropWidthLandscape = layoutPropHeightMid,
                    X = 0.05,
                    Y = 1,
                });

            DrawerPanningSettings.Add(ChangeAddressDrawer.Id,
                new FramePanningSettings()
                {
                    LayoutPropHeightMax = 0.9,
                    LayoutPropHeightMin = OVERSHOOT,
                    LayoutPropWidthPortrait = 1,
                    LayoutPropWidthLandscape = layoutPropHeightMid,
                    X = 0.05,
                    Y = 1,
                });

            // The heights include the device offset. With the iOS start height of 0.5 and a
            // _bottomDeviceOffset of 0.08, the maximum is 0.58 and the middle is 0.43.
            DrawerPanningSettings.Add(OrderStatusDrawer.Id,
                new FramePanningSettings()
                {
                    LayoutPropHeightMax = startDrawerHeight + _bottomDeviceOffset,
                    LayoutPropHeightMid = 0.35 + _bottomDeviceOffset,
                    LayoutPropHeightMin = landscapeHeightOffset,
                    LayoutPropWidthPortrait = 1,
                    LayoutPropWidthLandscape = layoutPropHeightMid,
                    X = 0.05,
                    Y = 1,
                });

            // The maximum and middle are equal, so this drawer opens to one height. With offsets
            // of 0.2 and 0.04 that height is 0.65 + 0.2 + 0.04 = 0.89.
            DrawerPanningSettings.Add(OrderDetailsDrawer.Id,
                new FramePanningSettings()
                {
                    LayoutPropHeightMax = 0.65 + _bottomDeviceOffset + _bottomDeviceOffsetForSatusDetail,
                    LayoutPropHeightMid = 0.65 + _bottomDeviceOffset + _bottomDeviceOffsetForSatusDetail,
                    LayoutPropHeightMin = 0,
                    LayoutPropWidthPortrait = 1,
                    LayoutPropWidthLandscape = layoutPropHeightMid,
                    X = 0.05,
                    Y = 1,
                });
        }

        #endregion

        /// <summary>
        /// Leaves the additional-info step and shows the start info card again, through ViewModel
        /// flags.
        /// </summary>
        public void PickupPointCancelled(object sender, EventArgs e)
        {
            ViewModel.ShowAdditionalInfo = false;
            ViewModel.ShowStartInfoCard = true;
        }

        /// <summary>
        /// Runs when a service is chosen. It shows any warning, selects the vehicle type that
        /// matches the service, and then sets up the destination step based on the service's
        /// DestinationType.
        /// </summary>
        private async void Service_Clicked(object sender, ServiceSelectionEventArgs e)
        {
            // Read up front. It is used only in the Unspecified branch, together with the
            // service's own DestinationRequired, to decide ShowSkip.
            var systemDestinationRequirement = await _systemSettingsDataService.GetSettingValueAsync<bool>("DestinationIsRequired");
            var service = e?.Service;
            ViewModel.SelectedService = service;
            var _dialogService = AppContainer.Resolve<IDialogService>();


            if (service.WarningMessage.HasValue())
            {
                // Awaited, so the rest of the flow waits until the warning is dismissed.
                await _dialogService.ShowDialog(service.WarningMessage,"Warning Message", "OK");
            }
            
            var _addressService = AppContainer.Resolve<IAddressService>();
            List<Address> addresses = new List<Address>();
            if (service.DestinationType == AddressLocationType.Airport)
            {
                addresses = _addressService.GetAddressesForType(service.DestinationType);
            }
            // SingleOrDefault gives null when no vehicle type has the service's VehicleTypeId. It
            // throws if more than one matches.
            ViewModel.SelectedVehicle = ViewModel.VehicleTypes.SingleOrDefault(v => v.ReferenceDataVehicleId == service.VehicleTypeId);
            ViewModel.OnVehicleSelected(new SelectedItemChangedEventArgs(ViewModel.SelectedVehicle, 0));

            if (service.DestinationType == AddressLocationType.Airport)
            {
                // Several airports open the popup list, and the pick comes back through
                // PopAddress_Selected. One airport is set directly and the Book Now button is
                // shown. None shows a dialog and goes back to service selection.
                if (addresses.Count > 1)
                {
                    PopAddressSelection.Addresses = new ObservableCollection<Address>(addresses);
                    PopAddressSelection.IsVisible = true;
                    await PopAddressSelection.FadeTo(opacityValue, 250);
                }
                else if (addresses.Count == 1)
                {
                    // SetDestinationAddress is async void and is not awaited, so the fades below
                    // start while its own fades are still running.
                    SetDestinationAddress(addresses[0]);
                    await Destination.FadeTo(0, 250);
                    await DestinationSearchResults.FadeTo(0, 250);
                    BookNowButton.IsVisible = true;
                    await BookNowButton.FadeTo(1, 250);
                    AddressDrawer.IsVisible = true;
                    await AddressDrawer.FadeTo(1, 250);
                }
                else
                {
                    await _dialogService.ShowDialog("No airport found.", "Warning Message", "OK");
                    ViewModel.ShowServiceSelection = true;
                }
                return;
            }

            if (service.DestinationType == AddressLocationType.Unspecified)
            {
                if (addresses.Count == 1)
                {
                    ViewModel.DropoffAddress = addresses[0];
                    ViewModel.DropoffAddressText = addresses[0].FriendlyName;
                    ViewModel.ChangeToText = addresses[0].FriendlyName;
                }
                else
                {
                    AddressDrawer.IsVisible = true;
                    await AddressDrawer.FadeTo(1, 250);
                    // Skip is offered only when neither the service nor the system setting
                    // requires a destination. For example, false and false gives ShowSkip = true,
                    // and either one true hides it.
                    ViewModel.ShowSkip = !(service.DestinationRequired || systemDestinationRequirement);
                }

                StartInfoCard.IsVisible = true;
                await StartInfoCard.FadeTo(opacityValue, 250);
                StartPinImage.IsVisible = true;
                await StartPinImage.FadeTo(1, 250);

                return;
            }
        }

        private void ChangeTip_Clicked(object sender, EventArgs e)
        {
        }

        private void PopAddress_Selected(object sender, AddressChangedEventArgs e)
        {
            SetDestinationAddress(e.NewValue);
        }

        private void PopAddress_Cancelled(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Stores the address as the drop-off in the ViewModel, hides the address popup, and then
        /// shows the start card and pickup pin. Each fade is awaited before the next step.
        /// </summary>
        private async void SetDestinationAddress(Address a)
        {
            ViewModel.DropoffAddress = a;
            ViewModel.DropoffAddressText = a.FriendlyName;
            ViewModel.ChangeToText = a.FriendlyName;
            await PopAddressSelection.FadeTo(0, 250);
            PopAddressSelection.IsVisible = false;
            ViewModel.ShowStartInfoCard = true;
            await StartInfoCard.FadeTo(opacityValue, 250);
            StartPinImage.IsVisible = true;
            await StartPinImage.FadeTo(1, 250);
        }

        /// <summary>
        /// Moves from the address step to the vehicle step. It clears the drop-off search by
        /// calling DropoffAddressCancel_Click with null sender and args, hides the keyboard, and
        /// runs a single 1000 ms transition.
        /// </summary>
        void ShowOrderConfirmation()
        {
            DropoffAddressCancel_Click(null,null);
            DependencyService.Get<IKeyboardHelper>()?.HideKeyboard();
            FramePanningSettings vehicleDrawerSettings = DrawerPanningSettings[VehicleDrawer.Id];
            Animation parentAnimation;
            // The vehicle drawer opens to its stored middle height, 0.85.
            PrepareDrawerAnnimations(AddressDrawer, VehicleDrawer, vehicleDrawerSettings.LayoutPropHeightMid, out parentAnimation);

            // The second half of the timeline (500–1000 ms) fades out the start card and the
            // vehicle list and fades in the selected vehicle type.
            parentAnimation.Add(0.5, 1,
                new Animation(v => StartInfoCard.Opacity = v, opacityValue, 0));

            ViewModel.OnVehicleSelected(ViewModel.SelectedVehicle);
            parentAnimation.Add(0.5, 1,
                new Animation(v => VehicleList.Opacity = v, 1, 0));

            parentAnimation.Add(0.5, 1,
                new Animation(v => SelectedVehicleType.Opacity = v, 0, 1));

            parentAnimation.Commit(this, "ChildAnimations", 16, 1000, null,
                (v, c) =>
                {
                    // The visibility switch waits for the finish callback so the list is hidden
                    // only after it has faded out.
                    VehicleList.IsVisible = false; SelectedVehicleType.IsVisible = true;
                }, null);

            AbsoluteLayout.SetLayoutBounds(map, new Rectangle(0, 0, 1, 1));
            // Later address edits on this screen are treated as changes to the pickup.
            ViewModel.AddressType = OrderAddressType.ChangePickup;
        }

        /// <summary>
        /// Builds one timeline that closes one drawer and then opens another. The closing height
        /// shrinks over 0–0.5 and its opacity drops over 0.25–0.5. The opening height grows over
        /// 0.5–1 and its opacity rises over 0.5–0.75. At 1000 ms the close fills the first 500 ms
        /// and the open fills the last 500 ms.
        /// </summary>
        private void PrepareDrawerAnnimations(Frame frameToClose, Frame frameToOpen, double openHeight,  out Animation parentAnimation)
        {
            Animation secondaryAnimation = new Animation();
            var openDrawerAnimation = CreateDrawerAnimation(frameToOpen, openHeight, Easing.Linear);
            var closeDrawerAnimation = CreateDrawerAnimation(frameToClose, 0, Easing.Linear);

            secondaryAnimation.Add(0.5, 0.75, new Animation(v => frameToOpen.Opacity = v, 0, opacityValue));
            secondaryAnimation.Add(0.5, 1, openDrawerAnimation);

            // The fade starts from the frame's opacity when the timeline is built, so a drawer
            // that is already half faded does not jump back to full opacity.
            secondaryAnimation.Add(0.25, 0.5, new Animation(v => frameToClose.Opacity = v, frameToClose.Opacity, 0));
            secondaryAnimation.Add(0, 0.5, closeDrawerAnimation);

            parentAnimation = secondaryAnimation;
        }

        private void OnAddressChangeFocus(object sender, EventArgs e)
        {
            ChangeToText.Focus();
        }

        /// <summary>
        /// Animates only the frame's height, from its current height to the given fraction, with
        /// CubicInOut easing when none is given. X and width come from the layoutPropX and
        /// layoutPropWidth fields on each frame of the animation.
        /// </summary>
        private Animation CreateDrawerAnimation(Frame frame, double height, Easing easing = null)
        {
            if (easing == null)
            {
                easing = Easing.CubicInOut;
            }
            // Start height and Y are read when the animation is created, not when it is committed,
            // so the frame should not be moved between these two steps.
            double startHeight = AbsoluteLayout.GetLayoutBounds(frame).Height;
            double currentY = AbsoluteLayout.GetLayoutBounds(frame).Y;
            return new Animation(v => AbsoluteLayout.SetLayoutBounds(frame, new Rectangle(
                    layoutPropX, currentY, layoutPropWidth, v)), startHeight, height, easing);
        }

        private void OnVehicleSelected_Clicked(object sender, EventArgs e)
        {
            // Sends the button through the same path as a list selection, using the vehicle that
            // is already selected.
            VehicleList_ItemSelected(sender, new SelectedItemChangedEventArgs(ViewModel.SelectedVehicle, 0));
        }

        /// <summary>
        /// Shows a message banner: it sets the title and text, picks one background colour for
        /// errors and another for other messages, and opens the drawer.
        /// </summary>
        void OnErrorMessage(object sender, ErrorMessageEventArgs e)
        {
            ErrorTitle.Text = e.Title;
            ErrorMessage.Text = e.Message;

            MessageFrame.BackgroundColor = e.IsError ? Color.FromHex("ff3c2e") : Color.FromHex("60de39");
            Animation parentAnimation = new Animation();
            // In the 1000 ms timeline, the first half grows the drawer to 0.2 of the layout and
            // the second half fades it in from transparent.
            var openDrawerAnimation = CreateDrawerAnimation(MessageDrawer, 0.2);
            parentAnimation.Add(0, 0.5, openDrawerAnimation);
            parentAnimation.Add(0.5, 1, new Animation(v => MessageDrawer.Opacity = v, 0, 1));

            parentAnimation.Commit(this, "ChildAnimations", 16, 1000);
        }
    }
}
