/*
 * Exposes the list of selectable services, loaded on first read when a system setting turns the
 * service menu on. The flag is read once at construction, and the Services getter fetches from the
 * service-selection service whenever the collection is null or empty, blocking the caller until
 * the fetch ends.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Newtonsoft.Json;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.LocalIzation;
using BeltaFen.Core.Models;
using BeltaFen.Core.Validations;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Views;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    public class ServiceSelectionViewModel : ViewModelBase
    {
        private bool _hasServices;
        private readonly IServiceSelectionService _serviceSelectionService;
        private readonly ISystemSettingsDataService _systemSettingsDataService;
        private ObservableCollection<BeltaFen.Core.Models.Service> _services = new ObservableCollection<BeltaFen.Core.Models.Service>();

        public ServiceSelectionViewModel(IConnectionService connectionService,
            INavigationService navigationService,
            IDialogService dialogService,
            IServiceSelectionService serviceSelectionService,
            ISystemSettingsDataService systemSettingsDataService)
            : base(connectionService, navigationService, dialogService)
        {
            _serviceSelectionService = serviceSelectionService;
            _systemSettingsDataService = systemSettingsDataService;
            _hasServices = _systemSettingsDataService.GetSettingValue<bool>(
                "BeltaFen.UseServiceMenu");
        }

        public ObservableCollection<BeltaFen.Core.Models.Service> Services
        {
            get
            {
                try
                {
                    if (_hasServices)
                    {


                        // Because an empty result also counts as not loaded, a fetch that returns
                        // no services is repeated on the next read; loading here raises no change
                        // notification.
                        if (this._services == null || this._services.Count == 0)
                        {

                            var task = Task.Run(async () => await _serviceSelectionService.GetServices());
                            // Wait wraps a fetch failure in an AggregateException, which the catch
                            // below writes to the console before the previous collection is
                            // returned.
                            task.Wait();
                            this._services = new ObservableCollection<BeltaFen.Core.Models.Service>(task.Result);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }

                return _services;
            }
            // Assigning null or an empty collection makes the next read fetch again while the flag
            // is on.
            set
            {
                _services = value;
                OnPropertyChanged(nameof(Services));
            }
        }
    }
}
