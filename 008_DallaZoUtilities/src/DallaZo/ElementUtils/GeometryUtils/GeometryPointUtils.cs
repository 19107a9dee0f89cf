using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.ElementUtils.GeometryUtils
{
    public static class GeometryPointUtils
    {
        /// <summary>
        /// The points of the elements' geometry: the ends of their curves and edges.
        /// </summary>
        public static List<XYZ> GetAllPointsInGeometry(this List<Element> elements)
        {
            return elements.SelectMany(x => GetPoints(x.get_Geometry(new Options()))).ToList();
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
