using System.Linq;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Services.Search
{
    public static class FrameSearchExtensions
    {
        /// <summary>
        /// The segment of the frame, its openings' included, that holds the member, or null.
        /// </summary>
        public static FrameSegment FindAnySegmentByBeamUid(this TotalFrame frame, string uid)
        {
            return frame.GetAllSegments().FirstOrDefault(s => s.ProfileCurve.FramingBeamsMngr.Find(uid) != null);
        }
    }
}
