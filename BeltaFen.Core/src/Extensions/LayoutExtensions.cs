using Xamarin.Forms;

namespace BeltaFen.Core.Extensions
{
    public static class LayoutExtensions
    {
        /// <summary>
        /// The bounds the view was given in its AbsoluteLayout (proportional or absolute, as its
        /// layout flags say).
        /// </summary>
        public static Rectangle GetLayoutBounds(this View view)
        {
            return AbsoluteLayout.GetLayoutBounds(view);
        }
    }
}
