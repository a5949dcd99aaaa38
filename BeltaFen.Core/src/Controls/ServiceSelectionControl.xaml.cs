/*
 * Lays out the services from a container-resolved view model as a two-column grid of image
 * buttons, and turns a click into a selected Service. A click shows a loading page and slides the
 * control upward off screen. It then maps the button's parameter back to a Service and stores that
 * in the two-way SelectedService. Finally it raises Service_Clicked and hides the loading page.
 * The grid is built once, from the Services present at construction.
 */
using System;
using System.Linq;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels;
using BeltaFen.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceSelectionControl : ContentView
    {

        public ServiceSelectionControl()
        {
            InitializeComponent();
            // The view model must be in place before SetupServices runs, because that method reads
            // ViewModel.Services through this BindingContext.
            BindingContext = AppContainer.Resolve<ServiceSelectionViewModel>();
            SetupServices();
        }

        private void SetupServices()
        {
            ServiceSelection.RowDefinitions = new RowDefinitionCollection();
            int row = -1;
            int col = 0;
            if (ViewModel.Services != null)
            {
                for (var x = 0; x < ViewModel.Services.Count; x++)
                {
                    // A new 150-high row starts at each even index. With 5 services, indices 0, 2
                    // and 4 open rows 0 to 2, and index 4 sits alone in column 0 of row 2.
                    if (x % 2 == 0 || x == 0)
                    {
                        ServiceSelection.RowDefinitions.Add(new RowDefinition { Height = 150 });
                        row++;
                    }

                    ServiceSelection.Children.Add(BuildCellView(ViewModel.Services[x].DisplayName, ViewModel.Services[x].Code), col, row);

                    // The column alternates between 0 and 1, so odd indices land in column 1 of
                    // the row opened just before them.
                    col = col == 1  ? 0 : 1;
                }

                ForceLayout();
            }
        }

        /// <summary>
        /// One grid cell per service: its image as a button carrying the lower-case name, with the
        /// name below it.
        /// </summary>
        private View BuildCellView(string name, string code)
        {
            var button = new ImageButton
            {
                Source = $"{name}.png",
                CommandParameter = code,
                BackgroundColor = Color.Transparent,
                HeightRequest = 110
            };
            button.Clicked += ServiceSeleted_Clicked;

            var cell = new StackLayout { Spacing = 5 };
            cell.Children.Add(button);
            cell.Children.Add(new Label
            {
                Text = name,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center
            });
            return cell;
        }

        public ServiceSelectionViewModel ViewModel
        {
            get { return BindingContext as ServiceSelectionViewModel; }
        }

        /// <summary>
        /// The default binding mode is two-way, so a bound source receives the service chosen by a
        /// click.
        /// </summary>
        public static readonly BindableProperty SelectedServiceProperty = BindableProperty.Create(nameof(SelectedService), typeof(Service), typeof(ServiceSelectionControl), default(Service), BindingMode.TwoWay);

        public Service SelectedService
        {
            get => GetValue(SelectedServiceProperty) as Service;
            set
            {
                SetValue(SelectedServiceProperty, value);
                OnPropertyChanged(nameof(SelectedService));
            }
        }

        private async void ServiceSeleted_Clicked(object sender, EventArgs e)
        {
            DependencyService.Get<ILoadingPageService>().InitLoadingPage(new LoadingPage());
            DependencyService.Get<ILoadingPageService>().ShowLoadingPage();
            await this.TranslateTo(0, -2000, 1000, Easing.CubicInOut);
            // For an ImageButton the key is its CommandParameter, which BuildCellView sets to the
            // service Code. Any other sender is read as a tap gesture's Parameter.
            var serviceName = sender.GetType() == typeof(ImageButton) ? (sender as ImageButton).CommandParameter as string : (e as TappedEventArgs).Parameter as string;
            ServiceSelectionEventArgs args = new ServiceSelectionEventArgs();
            // A service matches only when its lower-cased DisplayName equals that key. No match
            // gives null, and more than one match makes SingleOrDefault throw.
            args.Service = ViewModel.Services.SingleOrDefault(s => s.DisplayName.ToLower() == serviceName);
            SelectedService = args.Service;
            // Handlers run synchronously, before the loading page is hidden.
            Service_Clicked?.Invoke(this, args);
            DependencyService.Get<ILoadingPageService>().HideLoadingPage();
        }

        public event EventHandler<ServiceSelectionEventArgs> Service_Clicked;
    }

    public class ServiceSelectionEventArgs : EventArgs
    {
        public Service Service { get; set; }
    }
}
