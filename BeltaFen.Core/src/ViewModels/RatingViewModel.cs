/*
 * Collects a score for each rating type of an order plus a free-text note, and submits them
 * together. InitializeAsync must run first: it takes the order id from its argument and fills
 * Ratings with one entry per rating type in the device language, each starting at score 0.
 * SaveCommand turns those entries back into score records keyed by the same ids and sends them
 * with the note and order id before navigating back.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using BeltaFen.Core.Constants;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using Xamarin.Forms;

namespace BeltaFen.Core.ViewModels
{
    public class RatingViewModel : ViewModelBase
    {
        private readonly IRideRatingService _rideRatingService;
        private string _notes;
        private Guid _orderId;

        public ICommand SaveCommand => new Command(OnSave);

        private ObservableCollection<Rating> _ratings = new ObservableCollection<Rating>();


        public RatingViewModel(IConnectionService connectionService, INavigationService navigationService, IDialogService dialogService, IRideRatingService rideRatingService) : base(connectionService, navigationService, dialogService)
        {
            this._rideRatingService = rideRatingService;
        }

        private void OnSave(object obj)
        {
            // Prompt goes back out as the score's Name, and a rating the user never touched is
            // sent with its starting score of 0.
            var scores = Ratings.Select(r => new Ratingscore
            {
                Name = r.Prompt,
                Score = r.Score,
                RatingTypeId = Guid.Parse(r.Id)
            }).ToArray();

            var request = new OrderRatingRequest()
            {
                Note = this.Notes,
                OrderId = _orderId,
                RatingScores = scores
            };

            _rideRatingService.SaveOrderRatings(request);

            NavigationService.NavigateBackAsync();
        }

        public ObservableCollection<Rating> Ratings
        {
            get
            {
                return _ratings;
            }
            
            set
            {
                _ratings = value;
                OnPropertyChanged(nameof(Ratings));
            }
        }

        public string Notes
        {

            get
            {
                return _notes;
            }
            set
            {
                _notes = value;
                OnPropertyChanged(nameof(Notes));
            }
        }

        public override async Task InitializeAsync(object data)
        {
            // The argument's text must be a Guid, since Guid.Parse throws FormatException
            // otherwise; a null argument fails on ToString.
            _orderId = Guid.Parse(data.ToString());

            var culture = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();

            // Rating type names are requested for the device language, for example "en" for an
            // English culture.
            var ratingTypes = await _rideRatingService.GetRatingTypes(culture.TwoLetterISOLanguageName);

            foreach (var item in ratingTypes)
            {
                // Id and GroupName both hold the type's id as text; OnSave parses Id back with
                // Guid.Parse, so it has to stay a valid Guid string.
                Ratings.Add(new Rating
                {
                    Id = item.Id.ToString(),
                    Prompt = item.Name,
                    GroupName = item.Id.ToString(),
                    Score = 0
                });
            }
        }
    }

    public class Rating
    {
        public string Prompt { get; set; }
        public string Id { get; set; }
        public string GroupName { get; set; }
        public int Score { get; set; }
    }
}
