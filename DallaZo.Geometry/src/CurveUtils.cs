using Autodesk.Revit.DB;

namespace DallaZo.Geometry
{
    /// <summary>
    /// Curve helpers.
    /// </summary>
    public static class CurveUtils
    {
        /// <summary>
        /// Gets the start (0) or end (1) point of a bound curve.
        /// </summary>
        public static XYZ GetEndPoint(Curve curve, int index)
        {
            return curve.GetEndPoint(index);
        }

        /// <summary>
        /// The point of the curve nearest the point.
        /// </summary>
        public static XYZ GetPointProjected(this Curve curve, XYZ point)
        {
            return curve.Project(point).XYZPoint;
        }

        /// <summary>
        /// True when the point lies on the curve, between its ends.
        /// </summary>
        public static bool IsPointOnCurve(Curve curve, XYZ point)
        {
            return curve.Distance(point) < 1e-6;
        }
    }
}
