/*
 * Shows the list of promotions with a note above it, and lets the user pass a promo code on to the
 * home screen. InitializeAsync loads promotions from the data service and picks the note: the
 * card-on-file warning by default, or the no-promotions label when the list comes back empty.
 * UseCodeCommand broadcasts the entered code through MessagingCenter and then navigates home, so a
 * subscriber to that message must already be registered to receive it.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using BeltaFen.Core.Views;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    public class PromosViewModel : ViewModelBase
    {
        private string _promotionNote;
        private IPromotionDataService _promotionDataService;
        private ObservableCollection<BeltaFen.Core.Models.Promotion> _promotions;
        private string _promoCode;

        public PromosViewModel(IConnectionService connectionService, IPromotionDataService promotionDataService, INavigationService navigationService, IDialogService dialogService)
            : base(connectionService, navigationService, dialogService)
        {
            this._promotionDataService = promotionDataService;
            // Starts empty so bindings have a collection to read before InitializeAsync replaces
            // it.
            this._promotions = new ObservableCollection<BeltaFen.Core.Models.Promotion>();
        }

        #region Prop

        protected Application CurrentApplication => Application.Current;

        public ICommand OpenMenuCommand
        {
            get
            {
                return new Command(OnOpenMenu);
            }
        }

        public ICommand UseCodeCommand
        {
            get
            {
                return new Command(OnUseCode);
            }
        }

        /// <summary>
        /// Sends the current PromoCode, which is null until the user types one, under the
        /// "UsePromo" key with this view model as sender; the send completes before navigation
        /// starts.
        /// </summary>
        private async void OnUseCode()
        {
            MessagingCenter.Send(this, "UsePromo", this.PromoCode);
            await NavigationService.NavigateToAsync<HomeViewModel>();
        }
        public ObservableCollection<BeltaFen.Core.Models.Promotion> Promotions
        {
            get { return _promotions; }
            set
            {
                _promotions = value;
                OnPropertyChanged(nameof(Promotions));
            }
        }

        public string PromoCode
        {
            get { return _promoCode; }
            set
            {
                _promoCode = value;
                OnPropertyChanged(nameof(PromoCode));
            }
        }

        public string PromotionNote
        {
            get { return _promotionNote; }
            set
            {
                _promotionNote = value;
                OnPropertyChanged(nameof(PromotionNote));
            }
        }

        #endregion

        #region Commands

        private async void OnOpenMenu()
        {
            // Opens the side menu only when the root page is a MainView; with any other root page
            // the tap has no effect.
            if(CurrentApplication.MainPage is MainView rootPage)
                rootPage.IsPresented = true;
        }

        #endregion

        #region Methods
        public override async Task InitializeAsync(object data)
        {
            PromotionNote = LocalIzation.AppResources.PromoMustUseCardOnFileWarningMessage;
            
            // A new collection is built from the result and assigned in one step, so the view gets
            // a single Promotions change notification rather than one per item.
            var promotions = await _promotionDataService.GetPromotions();
            Promotions = new ObservableCollection<BeltaFen.Core.Models.Promotion>(promotions);

            // The warning set above stays only when at least one promotion came back; with zero it
            // is swapped for the no-promotion label.
            if (Promotions.Count == 0)
            {
                PromotionNote = LocalIzation.AppResources.PromotionViewNoPromotionLabel;
            }
        }
        #endregion
    }
}
