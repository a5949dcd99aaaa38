/*
 * Combines five star child views into one rating, exposed as a two-way bindable integer score and
 * a shared group name. Each star's ValueChanged goes to Star_ValueChanged, which writes
 * RatingScore, and the property's change callback then raises this control's ValueChanged with the
 * old and new score. The score getter reads the stars, while the setter only stores the bindable
 * value. InitializeComponent must run before the star handlers are attached, because it creates
 * the star fields.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BeltaFen.Core.Behaviors;

namespace BeltaFen.Core.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RatingControl : ContentView
    {
        /// <summary>
        /// Defaults to 0 and binds two-way, so scores written from star changes flow back to a
        /// bound source.
        /// </summary>
        public static readonly BindableProperty RatingScoreProperty =
            BindableProperty.Create(
                propertyName: nameof(RatingScore),
                returnType: typeof(int),
                declaringType: typeof(RatingControl),
                defaultValue: 0,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnRatingtScoreChanged);

        public static readonly BindableProperty GroupNameProperty =
            BindableProperty.Create(
                propertyName: nameof(GroupName),
                returnType: typeof(string),
                declaringType: typeof(RatingControl),
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnGroupNameChanged);

        /// <summary>
        /// Sends bound or styled values through the CLR setter so that they are copied onto all
        /// five stars.
        /// </summary>
        private static void OnGroupNameChanged(BindableObject bindable, object oldValue, object newValue)
            => (bindable as RatingControl).GroupName = (string)newValue;

        /// <summary>
        /// Raises ValueChanged once for every property change, so it also fires when the value
        /// comes from a binding or a style.
        /// </summary>
        private static void OnRatingtScoreChanged(BindableObject bindable, object oldValue, object newValue)
            => (bindable as RatingControl).OnValueChanged(new ValueChangedEventArgs((int)oldValue, (int)newValue));

        /// <summary>
        /// A string that is used to group the star buttons together; it is passed on to every star.
        /// Default is null.
        /// </summary>
        public string GroupName
        {
            get { return (string)GetValue(GroupNameProperty); }
            set
            {
                SetValue(GroupNameProperty, value);
                starOne.GroupName = value;
                starTwo.GroupName = value;
                starThree.GroupName = value;
                starFour.GroupName = value;
                starFive.GroupName = value;
            }
        }

        public int RatingScore
        {
            // Returns the first positive Rating, checking starOne through starFour in order. If
            // none of these is positive, starFive's Rating is returned as it is, so with all stars
            // at 0 the score is 0.
            get
            {
                if (starOne.Rating > 0)
                {
                    return starOne.Rating;
                }
                else if (starTwo.Rating > 0)
                {
                    return starTwo.Rating;
                }
                else if (starThree.Rating > 0)
                {
                    return starThree.Rating;
                }
                else if (starFour.Rating > 0)
                {
                    return starFour.Rating;
                }
                else
                {
                    return starFive.Rating;
                }
            }
            set
            {
                SetValue(RatingScoreProperty, value);
            }
        }

        public RatingControl()
        {
            InitializeComponent();
            starOne.ValueChanged += Star_ValueChanged;
            starTwo.ValueChanged += Star_ValueChanged;
            starThree.ValueChanged += Star_ValueChanged;
            starFour.ValueChanged += Star_ValueChanged;
            starFive.ValueChanged += Star_ValueChanged;
        }

        private void Star_ValueChanged(object sender, ValueChangedEventArgs e)
        {
           // A non-zero star value becomes the score, so NewValue 4 gives 4. A zero keeps the
           // score the getter takes from the stars, so it stays 2 if starTwo holds 2.
           // Convert.ToInt32 rounds the double to the nearest integer.
           RatingScore = Convert.ToInt32(e.NewValue != 0 ? e.NewValue : RatingScore);
        }

        /// <summary>
        /// Raised when the rating score changes
        /// </summary>
        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// Raises the ValueChanged event
        /// </summary>
        /// <param name="e">e</param>
        protected virtual void OnValueChanged(ValueChangedEventArgs e)
        { ValueChanged?.Invoke(this, e); }
    }
}
