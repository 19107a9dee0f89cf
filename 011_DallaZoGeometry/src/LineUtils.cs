using Autodesk.Revit.DB;

namespace DallaZo.Geometry
{
    /// <summary>
    /// Line helpers.
    /// </summary>
    public static class LineUtils
    {
        /// <summary>
        /// Two lines are equal when their end points are, in the same order.
        /// </summary>
        public static bool AreLinesEqual(Line line1, Line line2)
        {
            return CurveUtils.GetEndPoint(line1, 0).IsAlmostEqualTo(CurveUtils.GetEndPoint(line2, 0))
                && CurveUtils.GetEndPoint(line1, 1).IsAlmostEqualTo(CurveUtils.GetEndPoint(line2, 1));
        }

        public static Line NewLineUnbound(XYZ origin, XYZ direction)
        {
            return Line.CreateUnbound(origin, direction);
        }

        /// <summary>
        /// The point of the line nearest the point.
        /// </summary>
        public static XYZ GetPointProjected(this Line line, XYZ point)
        {
            return line.Project(point).XYZPoint;
        }
    }
}
