using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DallaZo.GeometryAnalyzer.HostModel
{
    /// <summary>
    /// A host element with its faces, and the face the user picked on it if any.
    /// </summary>
    public class HostM
    {
        public HostM(Element host)
        {
            Host = host;
            GeometryElement geometry = host.get_Geometry(new Options());
            HostAllFaces = geometry == null
                ? new List<HostFace>()
                : geometry.OfType<Solid>().SelectMany(s => s.Faces.Cast<Face>()).OfType<PlanarFace>()
                    .Select(f => new HostFace(new FaceInfo(f))).ToList();
        }

        public Element Host { get; }

        public List<HostFace> HostAllFaces { get; }
        public HostFace SelectedFace { get; set; }
    }

    public class HostFace
    {
        public HostFace(FaceInfo faceI)
        {
            FaceI = faceI;
        }

        public FaceInfo FaceI { get; }
    }

    /// <summary>
    /// A planar face: its normal and its outer loop of edges.
    /// </summary>
    public class FaceInfo
    {
        private const double Tolerance = 1e-6;

        public FaceInfo(PlanarFace face)
        {
            Face = face;
            Normal = face.FaceNormal;
            EdgeCurves = face.EdgeLoops.get_Item(0).Cast<Edge>().Select(e => e.AsCurve()).ToList();
            // The edges a face shares with another run its way or the other's: the corners are
            // chained from the point each edge shares with the one before.
            XYZ previous = SharedPoint(EdgeCurves[EdgeCurves.Count - 1], EdgeCurves[0]);
            foreach (Curve curve in EdgeCurves)
            {
                Points.Add(previous);
                previous = curve.GetEndPoint(0).IsAlmostEqualTo(previous, Tolerance) ? curve.GetEndPoint(1) : curve.GetEndPoint(0);
            }
        }

        public PlanarFace Face { get; }
        public XYZ Normal { get; }
        public List<Curve> EdgeCurves { get; }
        public List<XYZ> Points { get; } = new List<XYZ>();
        public XYZ Center => Points.Aggregate(XYZ.Zero, (a, p) => a + p) / Points.Count;

        /// <summary>
        /// A face that looks up: the top of a roof.
        /// </summary>
        public bool IsTopFace => Normal.Z > Tolerance;

        /// <summary>
        /// The face's edge the curve lies on, or null.
        /// </summary>
        public Curve FindEdgeCurve(Curve curve)
        {
            return EdgeCurves.FirstOrDefault(e => e.Distance(curve.GetEndPoint(0)) < Tolerance && e.Distance(curve.GetEndPoint(1)) < Tolerance);
        }

        /// <summary>
        /// True when the point lies on the face (its boundary included).
        /// </summary>
        public bool Contains(XYZ point)
        {
            if (System.Math.Abs((point - Points[0]).DotProduct(Normal)) > Tolerance)
            {
                return false;
            }
            if (EdgeCurves.Any(e => e.Distance(point) < Tolerance))
            {
                return true;
            }
            // The point is inside when the loop's corners turn around it a whole turn.
            double angle = 0;
            for (int i = 0; i < Points.Count; i++)
            {
                XYZ a = Points[i] - point;
                XYZ b = Points[(i + 1) % Points.Count] - point;
                angle += System.Math.Atan2(a.CrossProduct(b).DotProduct(Normal), a.DotProduct(b));
            }
            return System.Math.Abs(angle) > System.Math.PI;
        }

        private static XYZ SharedPoint(Curve a, Curve b)
        {
            XYZ p = b.GetEndPoint(0);
            return a.GetEndPoint(0).IsAlmostEqualTo(p, Tolerance) || a.GetEndPoint(1).IsAlmostEqualTo(p, Tolerance) ? p : b.GetEndPoint(1);
        }
    }
}
