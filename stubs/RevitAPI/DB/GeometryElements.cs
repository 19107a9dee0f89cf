// Stand-in for the Revit API (Options, GeometryElement, GeometryInstance, Solid, Edge, EdgeArray,
// Element.get_Geometry): an element's geometry is the one it was given (Solids.cs), else the solid
// box it fills (its bounding box, under the box's transform), with its twelve edges and six faces.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Element geometry comes back as a new GeometryElement on each call to get_Geometry, which
    /// ignores its Options argument; Options here has no members, whereas in Revit the options set
    /// the detail level, view and computed references.
    /// </summary>
    public class Options
    {
    }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> _objects;

        internal GeometryElement(IEnumerable<GeometryObject> objects) { _objects = objects.ToList(); }

        public IEnumerator<GeometryObject> GetEnumerator() => _objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class GeometryInstance : GeometryObject
    {
        private readonly GeometryElement _geometry;

        internal GeometryInstance(GeometryElement geometry) { _geometry = geometry; }

        public GeometryElement GetInstanceGeometry() => _geometry;
    }

    public class Edge : GeometryObject
    {
        private readonly Curve _curve;

        internal Edge(Curve curve) { _curve = curve; }

        public Curve AsCurve() => _curve;
        /// <summary>
        /// Only the two end points come back, even for a curved edge, whereas Revit gives points
        /// along the curve.
        /// </summary>
        public IList<XYZ> Tessellate() => new List<XYZ> { _curve.GetEndPoint(0), _curve.GetEndPoint(1) };
    }

    public class EdgeArray : IEnumerable<Edge>
    {
        private readonly List<Edge> _edges;

        internal EdgeArray(IEnumerable<Edge> edges) { _edges = edges.ToList(); }

        internal List<Edge> Items => _edges;

        public IEnumerator<Edge> GetEnumerator() => _edges.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class Solid : GeometryObject
    {
        internal Solid(IEnumerable<Edge> edges) { Edges = new EdgeArray(edges); }

        public EdgeArray Edges { get; }
        public FaceArray Faces { get; } = new FaceArray();
    }

    public partial class Element
    {
        public virtual GeometryElement get_Geometry(Options options)
        {
            if (_geometry != null)
            {
                return new GeometryElement(_geometry);
            }
            BoundingBoxXYZ box = get_BoundingBox(null);
            if (box == null)
            {
                return null;
            }
            XYZ Corner(int i) => box.Transform.OfPoint(new XYZ((i & 1) == 0 ? box.Min.X : box.Max.X, (i & 2) == 0 ? box.Min.Y : box.Max.Y, (i & 4) == 0 ? box.Min.Z : box.Max.Z));
            // Corners whose indices differ in one bit share an edge.
            var edges = from i in Enumerable.Range(0, 8)
                        from bit in new[] { 1, 2, 4 }
                        where (i & bit) == 0
                        select new Edge(Line.CreateBound(Corner(i), Corner(i | bit)));
            var solid = new Solid(edges);
            // Its six faces, each loop anticlockwise seen from outside.
            foreach (int[] loop in new[] { new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 }, new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 } })
            {
                solid.Faces.Items.Add(new PlanarFace(loop.Select(Corner).ToList()));
            }
            return new GeometryElement(new GeometryObject[] { solid });
        }
    }
}
