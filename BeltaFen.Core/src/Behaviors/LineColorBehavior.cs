using Xamarin.Forms;

namespace BeltaFen.Core.Behaviors
{
    /// <summary>
    /// The colour of an entry's underline, set by the pages' triggers when a field fails its
    /// rules. A platform renderer draws it; without one it is only stored.
    /// </summary>
    public static class LineColorBehavior
    {
        public static readonly BindableProperty LineColorProperty =
            BindableProperty.CreateAttached("LineColor", typeof(Color), typeof(LineColorBehavior), Color.Default);

        public static Color GetLineColor(BindableObject view)
        {
            return (Color)view.GetValue(LineColorProperty);
        }

        public static void SetLineColor(BindableObject view, Color value)
        {
            view.SetValue(LineColorProperty, value);
        }
    }
}
