/*
 * An Image subclass that adds no members or behavior of its own.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Controls
{
    public class ImageCircle : Image
    {
        public ImageCircle()
        {
        }
    }
}
