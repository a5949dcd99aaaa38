using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace BeltaFen.Core.Behaviors
{
    /// <summary>
    /// Makes a view one star of a rating. The stars of a group are the views with a StarBehavior of
    /// the same GroupName under the same parent, in layout order. Tapping the n-th star stars the
    /// first n, gives every star of the group the Rating n and raises ValueChanged on the tapped
    /// star.
    /// </summary>
    public class StarBehavior : Behavior<View>
    {
        public static readonly BindableProperty GroupNameProperty =
            BindableProperty.Create(nameof(GroupName), typeof(string), typeof(StarBehavior));

        public static readonly BindableProperty IsStarredProperty =
            BindableProperty.Create(nameof(IsStarred), typeof(bool), typeof(StarBehavior), false);

        private readonly TapGestureRecognizer _tapRecognizer = new TapGestureRecognizer();
        private View _associatedObject;

        public StarBehavior()
        {
            _tapRecognizer.Tapped += OnTapped;
        }

        public event System.EventHandler<ValueChangedEventArgs> ValueChanged;

        public string GroupName
        {
            get { return (string)GetValue(GroupNameProperty); }
            set { SetValue(GroupNameProperty, value); }
        }

        public bool IsStarred
        {
            get { return (bool)GetValue(IsStarredProperty); }
            set { SetValue(IsStarredProperty, value); }
        }

        public int Rating { get; private set; }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            _associatedObject = bindable;
            bindable.GestureRecognizers.Add(_tapRecognizer);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            bindable.GestureRecognizers.Remove(_tapRecognizer);
            _associatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnTapped(object sender, System.EventArgs e)
        {
            var stars = GetGroup();
            var rating = stars.IndexOf(this) + 1;
            var oldRating = Rating;

            for (var i = 0; i < stars.Count; i++)
            {
                stars[i].IsStarred = i < rating;
                stars[i].Rating = rating;
            }

            ValueChanged?.Invoke(this, new ValueChangedEventArgs(oldRating, rating));
        }

        private List<StarBehavior> GetGroup()
        {
            var siblings = (_associatedObject.Parent as Layout<View>)?.Children ?? (IList<View>)new List<View> { _associatedObject };
            return siblings
                .SelectMany(v => v.Behaviors.OfType<StarBehavior>())
                .Where(b => b.GroupName == GroupName)
                .ToList();
        }
    }
}
