using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DallaZo.ElementUtils.StorageClasses
{
    /// <summary>
    /// A point found on an element, with what was hit there (the face).
    /// </summary>
    public class PointAndElement
    {
        public PointAndElement(XYZ point, Element element, object additionalData)
        {
            Point = point;
            Element = element;
            AdditionalData = additionalData;
        }

        public XYZ Point { get; }
        public Element Element { get; }
        public object AdditionalData { get; }

        /// <summary>
        /// The found point nearest to the point; null when there is none.
        /// </summary>
        public static PointAndElement GetNearestPoint(XYZ point, List<PointAndElement> points)
        {
            return points.OrderBy(p => p.Point.DistanceTo(point)).FirstOrDefault();
        }

        /// <summary>
        /// Where the line passes through the faces of the element, each point once, with the face
        /// it passes there: of the element's own solids (fromElementSolids), else of the solids of
        /// the instances its geometry holds. founds is always given a list, empty when nothing is
        /// hit.
        /// </summary>
        public static void FindIntersectionsMethod(Line line, Element element, ref List<PointAndElement> founds, bool fromElementSolids)
        {
            founds = new List<PointAndElement>();
            GeometryElement geometry = element.get_Geometry(new Options());
            if (geometry == null)
            {
                return;
            }
            IEnumerable<Solid> solids = fromElementSolids
                ? geometry.OfType<Solid>()
                : geometry.OfType<GeometryInstance>().SelectMany(i => i.GetInstanceGeometry().OfType<Solid>());
            foreach (Face face in solids.SelectMany(s => s.Faces.Cast<Face>()))
            {
                if (face.Intersect(line, out IntersectionResultArray results) != SetComparisonResult.Overlap)
                {
                    continue;
                }
                foreach (IntersectionResult result in results)
                {
                    if (!founds.Any(f => f.Point.IsAlmostEqualTo(result.XYZPoint)))
                    {
                        founds.Add(new PointAndElement(result.XYZPoint, element, face));
                    }
                }
            }
        }
    }
}
