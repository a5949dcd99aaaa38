/*
 * A StackLayout that carries a nullable start color and an end color as plain, non-bindable
 * properties.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Controls
{
    public class GradientColorStack : StackLayout
    {
        public Color? StartColor { get; set; }
        public Color EndColor { get; set; }
    }
}
