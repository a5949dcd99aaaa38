/*
 * Shows one tutorial overlay chosen by screen type; a tap hides it and stores true for that type
 * in settings.
 */
using System;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.General;
using Xamarin.Forms;

namespace BeltaFen.Core.Views
{
    public partial class TutorialPage : ContentPage
    {
        private ScreenType _screenType;

        public TutorialPage()
        {
            InitializeComponent();
        }

        public TutorialPage(ScreenType screenType)
        {
            InitializeComponent();
            this._screenType = screenType;
            // The child is looked up by the enum value's name, so each ScreenType used here needs
            // an AbsoluteLayout of the same name.
            var view = TutorialStack.FindByName(this._screenType.ToString()) as AbsoluteLayout;
            view.IsVisible = true;
            view.FadeTo(1, 250);
        }

        void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            DependencyService.Resolve<ITutorialPageService>()?.HideTutorialPage();

            var settingsService = AppContainer.Resolve<ISettingsService>();
            var view = TutorialStack.FindByName(this._screenType.ToString()) as AbsoluteLayout;
            view.IsVisible = false;
            view.FadeTo(0, 250);
            settingsService.AddItem(_screenType, true);
        }
    }
}
