using System;
using Autodesk.Revit.DB;

namespace DallaZo.Geometry
{
    /// <summary>
    /// Intersection helpers.
    /// </summary>
    public static class IntersectionUtils
    {
        /// <summary>
        /// Gets where the unbounded line through the two points meets the plane, or null when the
        /// line runs parallel to it.
        /// </summary>
        public static XYZ LinePlaneIntersection(Plane plane, XYZ linePoint1, XYZ linePoint2)
        {
            XYZ direction = linePoint2 - linePoint1;
            double along = plane.Normal.DotProduct(direction);
            if (Math.Abs(along) < 1e-9)
            {
                return null;
            }
            return linePoint1 + direction * (plane.Normal.DotProduct(plane.Origin - linePoint1) / along);
        }
    }
}
