using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DallaZo.ElementUtils.GeometryUtils
{
    /// <summary>
    /// Points of elements' geometry.
    /// </summary>
    public static class GeometryPointsUtils
    {
        /// <summary>
        /// The end points of the edges of the elements' solids and of their curves.
        /// </summary>
        public static List<XYZ> GetAllPointsInGeometry(this List<Element> elements)
        {
            var points = new List<XYZ>();
            foreach (Element element in elements)
            {
                GeometryElement geometry = element.get_Geometry(new Options());
                if (geometry == null)
                {
                    continue;
                }
                foreach (GeometryObject geometryObject in geometry)
                {
                    IEnumerable<Curve> curves = geometryObject is Solid solid
                        ? solid.Edges.Cast<Edge>().Select(e => e.AsCurve())
                        : geometryObject is Curve curve ? new[] { curve } : Enumerable.Empty<Curve>();
                    foreach (Curve c in curves.Where(c => c.IsBound))
                    {
                        points.Add(c.GetEndPoint(0));
                        points.Add(c.GetEndPoint(1));
                    }
                }
            }
            return points;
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
    }
}
