/*
 * Event payload with one boolean, pullUpDrawer, for bottom-drawer events.
 */
namespace BeltaFen.Core.ViewModels
{
    public class PullUpBottomDrawerEventArgs
    {
        public bool pullUpDrawer { get; set; }
    }
}
