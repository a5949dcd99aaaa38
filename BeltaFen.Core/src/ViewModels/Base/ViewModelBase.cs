using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BeltaFen.Core.Contracts.Services.General;

namespace BeltaFen.Core.ViewModels.Base
{
    /// <summary>
    /// Base of every view model: the services each one gets, the busy flag and property change
    /// notification. NavigationService calls InitializeAsync with the navigation parameter after
    /// the page is created.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        bool _isBusy;

        public ViewModelBase(IConnectionService connectionService, INavigationService navigationService, IDialogService dialogService)
        {
            ConnectionService = connectionService;
            NavigationService = navigationService;
            DialogService = dialogService;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IConnectionService ConnectionService { get; }

        public INavigationService NavigationService { get; }

        public IDialogService DialogService { get; }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        public virtual Task InitializeAsync(object data)
        {
            return Task.FromResult(false);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
