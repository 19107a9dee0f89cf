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

        public static Line NewLineBound(XYZ start, XYZ end)
        {
            return Line.CreateBound(start, end);
        }

        /// <summary>
        /// The foot of the perpendicular from the point on the line; null when it falls beyond the
        /// ends of a bound line.
        /// </summary>
        public static XYZ GetPointProjectedPerpendicular(this Line line, XYZ point)
        {
            double parameter = (point - line.Origin).DotProduct(line.Direction);
            if (line.IsBound && (parameter < -1e-9 || parameter > line.Length + 1e-9))
            {
                return null;
            }
            return line.Origin + line.Direction * parameter;
        }
    }
}
