/*
 * Plain settable values for a panned drawer: three height proportions, a width proportion for each
 * orientation, and an X and Y, with nothing here keeping Min, Mid and Max in order.
 */
namespace BeltaFen.Core.Models
{
    /// <summary>
    /// Layout proportions a drawer moves between when panned.
    /// </summary>
    public class FramePanningSettings
    {
        public double LayoutPropHeightMin { get; set; }

        public double LayoutPropHeightMid { get; set; }

        public double LayoutPropHeightMax { get; set; }

        public double LayoutPropWidthPortrait { get; set; }

        public double LayoutPropWidthLandscape { get; set; }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
