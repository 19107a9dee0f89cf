using Autodesk.Revit.DB;

namespace DallaZo.GeometryAnalyzer.Models
{
    /// <summary>
    /// A beam a roof's faces call for, along the line where they meet.
    /// </summary>
    public class RoofBeamM
    {
        public RoofBeamType RoofbeamType { get; set; }
        public CurvesConnectionType ConnectionType { get; set; }

        /// <summary>
        /// The beam's line in the coordinates of its roof's document.
        /// </summary>
        public Curve LC { get; set; }

        /// <summary>
        /// The beam's line in the project's coordinates: the roofs analyzed are the project's own,
        /// so it is LC.
        /// </summary>
        public Curve LCTransformed { get; set; }

        /// <summary>
        /// The roof the beam lies on (the first of the two faces).
        /// </summary>
        public Element Host { get; set; }
    }
}
