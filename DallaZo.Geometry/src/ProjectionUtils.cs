using Autodesk.Revit.DB;

namespace DallaZo.Geometry
{
    /// <summary>
    /// Projection helpers.
    /// </summary>
    public static class ProjectionUtils
    {
        public static XYZ PointProjectionOnPlane(Plane plane, XYZ point)
        {
            return point - plane.Normal * plane.Normal.DotProduct(point - plane.Origin);
        }

        /// <summary>
        /// Gets the line between the projections of the curve's end points.
        /// </summary>
        public static Curve CurveProjectionOnPlane(Curve curve, Plane plane)
        {
            return Line.CreateBound(PointProjectionOnPlane(plane, curve.GetEndPoint(0)), PointProjectionOnPlane(plane, curve.GetEndPoint(1)));
        }
    }
}
