using System.Collections.Generic;
using System.Linq;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// The framing of one host: its segments of members and its openings.
    /// </summary>
    public class TotalFrame
    {
        public List<FrameSegment> Segments { get; set; } = new List<FrameSegment>();
        public List<FrameOpening> FrameOpenings { get; set; } = new List<FrameOpening>();
        public CommonWallFrameInfo CommonWallFrameInfo { get; set; } = new CommonWallFrameInfo();

        public Config.ConfigurationType GetConfigurationType()
        {
            return CommonWallFrameInfo.ConfigurationType;
        }

        /// <summary>
        /// Every segment: the frame's and its openings', leaving out the openings' headers or
        /// sills when asked.
        /// </summary>
        public IEnumerable<FrameSegment> GetAllSegments(bool withoutHeaders = false, bool withoutSills = false)
        {
            return Segments.Concat(FrameOpenings.SelectMany(o => o.GetSegments(withoutHeaders, withoutSills)));
        }

        public List<FamilyInstance> GetAllFrameBeams(Document doc, bool withoutHeaders, bool withoutSills)
        {
            return GetAllSegments(withoutHeaders, withoutSills).SelectMany(s => s.GetAllBeams(doc)).ToList();
        }
    }
}
