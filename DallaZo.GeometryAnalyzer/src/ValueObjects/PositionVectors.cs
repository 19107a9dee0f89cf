using Autodesk.Revit.DB;

namespace DallaZo.GeometryAnalyzer.ValueObjects
{
    /// <summary>
    /// The six directions of a profile: left and right, bottom and top, back and front.
    /// </summary>
    public class PositionVectors
    {
        public XYZ Left { get; set; }
        public XYZ Right { get; set; }
        public XYZ Bottom { get; set; }
        public XYZ Top { get; set; }
        public XYZ Back { get; set; }
        public XYZ Front { get; set; }
    }
}
