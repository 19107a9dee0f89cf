using Autodesk.Revit.DB;

namespace DallaZo.Geometry.Extensions
{
    /// <summary>
    /// Line extensions.
    /// </summary>
    public static class LineExtensions
    {
        /// <summary>
        /// Moves the line without turning it, so that it starts at the point; its length stays.
        /// </summary>
        public static Line MoveTo(this Line line, XYZ point)
        {
            XYZ move = point - line.GetEndPoint(0);
            return Line.CreateBound(point, line.GetEndPoint(1) + move);
        }
    }
}
