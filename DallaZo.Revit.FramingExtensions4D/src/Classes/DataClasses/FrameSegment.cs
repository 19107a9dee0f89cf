using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// A run of members of a frame along one profile curve, such as the studs beside an opening.
    /// </summary>
    public class FrameSegment
    {
        public ProfileCurve ProfileCurve { get; set; } = new ProfileCurve();

        /// <summary>
        /// The members' elements; with onlyValid a member whose element is gone is left out,
        /// without it the member gives null.
        /// </summary>
        public List<FamilyInstance> GetAllBeams(Document doc, bool onlyValid = true)
        {
            return ProfileCurve.FramingBeamsMngr.Beams
                .Select(b => doc.GetElement(b.Uid) as FamilyInstance)
                .Where(beam => !onlyValid || beam != null)
                .ToList();
        }
    }

    public class ProfileCurve
    {
        public FramingBeamsManager FramingBeamsMngr { get; set; } = new FramingBeamsManager();
    }

    public class FramingBeamsManager
    {
        public List<FramingBeam> Beams { get; set; } = new List<FramingBeam>();

        public FramingBeam Find(string uid)
        {
            return Beams.FirstOrDefault(b => b.Uid == uid);
        }
    }
}
