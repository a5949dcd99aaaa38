/*
 * An Editor subclass that carries four bindable values: border colour, border width, corner radius
 * and whether corners are curved. Each CLR property only reads or writes its BindableProperty, and
 * nothing in this class draws with them.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Controls
{
    public class RoundedEditor : Editor
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(RoundedEditor), Color.Gray);
        /// <summary>
        /// Device.OnPlatform takes the iOS, Android and Windows Phone values in that order, so the
        /// default width is 1 on iOS and 2 on the other two.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(int), typeof(RoundedEditor), Device.OnPlatform(1, 2, 2));
        /// <summary>
        /// The platform order is the same here: the default radius is 6.0 on iOS and 7.0 on Android
        /// and Windows Phone.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(RoundedEditor), Device.OnPlatform(6.0, 7.0, 7.0));
        public static readonly BindableProperty IsCurvedCornersEnabledProperty = BindableProperty.Create(nameof(IsCurvedCornersEnabled), typeof(bool), typeof(RoundedEditor), true);
        public Color BorderColor
        {
            set { SetValue(BorderColorProperty, value); }
            get { return (Color)GetValue(BorderColorProperty); }
        }
        public int BorderWidth
        {
            set { SetValue(BorderWidthProperty, value); }
            get { return (int)GetValue(BorderWidthProperty); }
        }
        public double CornerRadius
        {
            set { SetValue(CornerRadiusProperty, value); }
            get { return (double)GetValue(CornerRadiusProperty); }
        }
        public bool IsCurvedCornersEnabled
        {
            set { SetValue(IsCurvedCornersEnabledProperty, value); }
            get { return (bool)GetValue(IsCurvedCornersEnabledProperty); }
        }
    }
}
