/*
 * Declares a Frame subtype that adds no members or behavior of its own.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Controls
{
    public class BorderFrame : Frame
    {
        public BorderFrame()
        {

        }
    }
}
