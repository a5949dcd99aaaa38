/*
 * A Frame subclass with no added members or behavior.
 */
using Xamarin.Forms;

namespace BeltaFen.Core.Controls
{
    public class TopTabFrame : Frame
    {
        public TopTabFrame()
        {
        }
    }
}
