/*
 * Names a submitter and a track colour for a list of position estimates.
 */
using System.Collections.Generic;

namespace BeltaFen.Core.Models
{
    public class TrackInfo
    {
        public string SubmitterName { get; set; }

        public string TrackColor { get; set; }

        public List<PositionEstimateList> PositionEstimateList { get; set; }
    }
}
