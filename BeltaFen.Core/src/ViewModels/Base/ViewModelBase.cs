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
        protected IConnectionService _connectionService;
        protected INavigationService _navigationService;
        protected IDialogService _dialogService;

        bool _isBusy;

        public ViewModelBase(IConnectionService connectionService, INavigationService navigationService, IDialogService dialogService)
        {
            _connectionService = connectionService;
            _navigationService = navigationService;
            _dialogService = dialogService;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IConnectionService ConnectionService => _connectionService;

        public INavigationService NavigationService => _navigationService;

        public IDialogService DialogService => _dialogService;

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
