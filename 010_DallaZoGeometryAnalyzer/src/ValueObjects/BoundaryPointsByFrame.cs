using Autodesk.Revit.DB;

namespace DallaZo.GeometryAnalyzer.ValueObjects
{
    /// <summary>
    /// The corner points of an element's outline in its own frame.
    /// </summary>
    public class BoundaryPointsByFrame
    {
        public XYZ BottomLeft { get; set; }
        public XYZ BottomRight { get; set; }
        public XYZ TopLeft { get; set; }
        public XYZ TopRight { get; set; }
    }
}
