// Stand-in for the Revit API (Face, PlanarFace, FaceArray, EdgeArrayArray, a solid bounded by planar
// faces): an element can be given its geometry, planar faces meeting at shared edges.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        private List<GeometryObject> _geometry;

        /// <summary>
        /// Stand-in only: gives the element the geometry Revit would make from its family or
        /// sketch; its box is then the box around that geometry unless one is set.
        /// </summary>
        public void SetGeometry(params GeometryObject[] geometry) => _geometry = geometry.ToList();

        private BoundingBoxXYZ GetGeometryBox()
        {
            List<XYZ> points = _geometry?.OfType<Solid>().SelectMany(s => s.Edges)
                .SelectMany(e => new[] { e.AsCurve().GetEndPoint(0), e.AsCurve().GetEndPoint(1) }).ToList();
            if (points == null || points.Count == 0)
            {
                return null;
            }
            return new BoundingBoxXYZ
            {
                Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
                Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)),
            };
        }
    }

    public class EdgeArrayArray : IEnumerable
    {
        internal readonly List<EdgeArray> Items = new List<EdgeArray>();

        public EdgeArray get_Item(int index) => Items[index];
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class FaceArray : IEnumerable
    {
        internal readonly List<Face> Items = new List<Face>();

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public abstract partial class Face : GeometryObject
    {
        public EdgeArrayArray EdgeLoops { get; } = new EdgeArrayArray();
    }

    public partial class PlanarFace : Face
    {
        /// <summary>
        /// Stand-in only: a planar face bounded by the closed loop of points; seen from the side
        /// its normal points to, the loop runs anticlockwise.
        /// </summary>
        public PlanarFace(IList<XYZ> loop)
        {
            XYZ normal = XYZ.Zero;
            var edges = new List<Edge>();
            for (int i = 0; i < loop.Count; i++)
            {
                XYZ a = loop[i];
                XYZ b = loop[(i + 1) % loop.Count];
                normal += a.CrossProduct(b);
                edges.Add(new Edge(Line.CreateBound(a, b)));
            }
            EdgeLoops.Items.Add(new EdgeArray(edges));
            FaceNormal = normal.Normalize();
            Origin = loop[0];
        }

        public XYZ FaceNormal { get; }
        public XYZ Origin { get; }
    }

    public partial class Solid
    {
        /// <summary>
        /// Stand-in only: the solid bounded by the faces; an edge two faces share is one edge of
        /// both.
        /// </summary>
        public Solid(IEnumerable<Face> faces) : this(Enumerable.Empty<Edge>())
        {
            foreach (Face face in faces)
            {
                Faces.Items.Add(face);
                foreach (EdgeArray loop in face.EdgeLoops)
                {
                    for (int i = 0; i < loop.Items.Count; i++)
                    {
                        Edge edge = loop.Items[i];
                        Edge shared = Edges.Items.FirstOrDefault(e => IsSameSegment(e.AsCurve(), edge.AsCurve()));
                        if (shared == null)
                        {
                            Edges.Items.Add(edge);
                        }
                        else
                        {
                            loop.Items[i] = shared;
                        }
                    }
                }
            }
        }

        private static bool IsSameSegment(Curve a, Curve b) =>
            (a.GetEndPoint(0).IsAlmostEqualTo(b.GetEndPoint(0)) && a.GetEndPoint(1).IsAlmostEqualTo(b.GetEndPoint(1)))
            || (a.GetEndPoint(0).IsAlmostEqualTo(b.GetEndPoint(1)) && a.GetEndPoint(1).IsAlmostEqualTo(b.GetEndPoint(0)));
    }
}
