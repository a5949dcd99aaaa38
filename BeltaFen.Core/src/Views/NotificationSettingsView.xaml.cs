/*
 * Builds a settings page whose list rows are made in code, not XAML. CreateSettingCell is given to
 * a DataTemplate, and the list calls it whenever it needs a cell; each cell binds to its item's
 * Display, IsEnabled and Value properties. A toggle fades the list in or out, and tapping a row
 * clears the selection.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using BeltaFen.Core.ViewModels;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationSettingsView : ContentPage
    {
        public NotificationSettingsView()
        {
            InitializeComponent();
            // This is set after InitializeComponent, because NotificationSettingsList exists only
            // once the XAML is loaded.
            NotificationSettingsList.ItemTemplate = new DataTemplate(CreateSettingCell);

            if (!DesignMode.IsDesignModeEnabled)
            {
            }
        }

        private void Handle_Toggled(object sender, Xamarin.Forms.ToggledEventArgs e)
        {
            // Fading changes only opacity, so a hidden list keeps its space in the layout.
            NotificationSettingsList.FadeTo(e.Value ? 1 : 0);
        }

        private async void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            if (e.Item == null)
                return;

            var listView = (sender as ListView);
            // Clearing SelectedItem removes the highlight, so the tapped row does not stay
            // selected.
            listView.SelectedItem = null;
        }

        private static object CreateSettingCell()
        {
            var displayLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.Black
            };
            // Dynamic resources let a later change to NormalFont or BeltaFenColour reach cells
            // already built.
            displayLabel.SetDynamicResource(Label.FontFamilyProperty, "NormalFont");
            displayLabel.SetBinding(Label.TextProperty, "Display");

            var valueSwitch = new Switch
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(valueSwitch, 0);
            Grid.SetColumn(valueSwitch, 2);
            valueSwitch.SetBinding(VisualElement.IsEnabledProperty, "IsEnabled");
            // IsToggled binds two-way by default, so flipping the switch writes the new state back
            // to the item's Value.
            valueSwitch.SetBinding(Switch.IsToggledProperty, "Value");
            valueSwitch.SetDynamicResource(Switch.OnColorProperty, "BeltaFenColour");

            var layout = new StackLayout
            {
                Margin = new Thickness(20, 10),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(layout, 1);
            layout.Children.Add(displayLabel);
            layout.Children.Add(valueSwitch);

            return new ViewCell { View = layout };
        }
    }
}
