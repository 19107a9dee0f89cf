using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.ElementUtils.GeometryUtils
{
    public static class GeometryPointUtils
    {
        /// <summary>
        /// The middle of the face: the mean of the corners of its outer loop.
        /// </summary>
        public static XYZ GetMiddlePointOfFace(this PlanarFace face)
        {
            List<XYZ> corners = face.EdgeLoops.get_Item(0).Cast<Edge>().Select(x => x.AsCurve().GetEndPoint(0)).ToList();
            return corners.Aggregate(XYZ.Zero, (sum, x) => sum + x) / corners.Count;
        }

        /// <summary>
        /// The points of the elements' geometry: the ends of their curves and edges.
        /// </summary>
        public static List<XYZ> GetAllPointsInGeometry(this List<Element> elements)
        {
            return elements.SelectMany(x => GetPoints(x.get_Geometry(new Options()))).ToList();
        }

        /// <summary>
        /// Gets the four corners of the element as a view shows it: the extremes of its geometry
        /// points (or of the points given) along the view's right and up directions. With
        /// rectangleCorners the corners are those of the rectangle around the points, else the
        /// points nearest those corners. With atMiddleDepth the rectangle lies at the middle of the
        /// points' depth, else at the depth of the point nearest the viewer. The corners stay as
        /// they are when there are no points.
        /// </summary>
        public static void GetMostDistantPointsOfElement(this Element element, XYZ rightDirection, XYZ viewDirection, XYZ upDirection,
            ref XYZ bottomLeft, ref XYZ bottomRight, ref XYZ topLeft, ref XYZ topRight, bool atMiddleDepth, List<XYZ> points, bool rectangleCorners)
        {
            List<XYZ> pts = points ?? new List<Element> { element }.GetAllPointsInGeometry();
            if (pts.Count == 0)
            {
                return;
            }
            double left = pts.Min(p => p.DotProduct(rightDirection));
            double right = pts.Max(p => p.DotProduct(rightDirection));
            double bottom = pts.Min(p => p.DotProduct(upDirection));
            double top = pts.Max(p => p.DotProduct(upDirection));
            double front = pts.Max(p => p.DotProduct(viewDirection));
            double depth = atMiddleDepth ? (pts.Min(p => p.DotProduct(viewDirection)) + front) / 2 : front;

            Func<double, double, XYZ> corner = (r, u) =>
            {
                XYZ c = rightDirection * r + upDirection * u + viewDirection * depth;
                return rectangleCorners ? c : pts.OrderBy(p => (p - c - viewDirection * (p - c).DotProduct(viewDirection)).GetLength()).First();
            };
            bottomLeft = corner(left, bottom);
            bottomRight = corner(right, bottom);
            topLeft = corner(left, top);
            topRight = corner(right, top);
        }

        private static IEnumerable<XYZ> GetPoints(IEnumerable<GeometryObject> geometry)
        {
            foreach (GeometryObject geometryObject in geometry ?? Enumerable.Empty<GeometryObject>())
            {
                IEnumerable<XYZ> points =
                    geometryObject is Solid solid ? solid.Edges.SelectMany(x => x.Tessellate())
                    : geometryObject is Curve curve && curve.IsBound ? new[] { curve.GetEndPoint(0), curve.GetEndPoint(1) }
                    : geometryObject is GeometryInstance instance ? GetPoints(instance.GetInstanceGeometry())
                    : Enumerable.Empty<XYZ>();
                foreach (XYZ point in points)
                {
                    yield return point;
                }
            }
        }
    }
}
