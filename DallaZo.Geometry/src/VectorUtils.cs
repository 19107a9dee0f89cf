using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DallaZo.Geometry
{
    /// <summary>
    /// Vector helpers.
    /// </summary>
    public static class VectorUtils
    {
        /// <summary>
        /// Gets the unit vector from one point to the other.
        /// </summary>
        public static XYZ GetVector(XYZ from, XYZ to)
        {
            return (to - from).Normalize();
        }

        public static XYZ GetVectorOfCurve(Curve curve)
        {
            return GetVector(curve.GetEndPoint(0), curve.GetEndPoint(1));
        }

        /// <summary>
        /// Gets the wall's exterior normal, or the interior one when reversed.
        /// </summary>
        public static XYZ GetWallNormal(Wall wall, bool reversed)
        {
            return reversed ? wall.Orientation.Negate() : wall.Orientation;
        }

        public static bool IsVectorsPerpendicular(XYZ a, XYZ b)
        {
            return Math.Abs(a.Normalize().DotProduct(b.Normalize())) < 1e-6;
        }

        public static bool IsVectorsEqual(XYZ a, XYZ b)
        {
            return a.IsAlmostEqualTo(b, 1e-6);
        }

        /// <summary>
        /// The extent of the points along the vector: the distance between the two outermost.
        /// </summary>
        public static double GetDimensionInVector(this List<XYZ> points, XYZ vector)
        {
            if (points.Count == 0)
            {
                return 0;
            }
            var distances = points.Select(x => x.DotProduct(vector.Normalize())).ToList();
            return distances.Max() - distances.Min();
        }
    }
}
