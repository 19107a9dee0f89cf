// Stand-in for the Revit API (Face.Intersect(Curve, out IntersectionResultArray), SetComparisonResult,
// IntersectionResultArray): where a line crosses a planar face, with real vector math.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum SetComparisonResult
    {
        Disjoint,
        Overlap
    }

    public class IntersectionResultArray : IEnumerable
    {
        internal readonly List<IntersectionResult> Items = new List<IntersectionResult>();

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public abstract partial class Face
    {
        public virtual SetComparisonResult Intersect(Curve curve, out IntersectionResultArray results) =>
            throw new NotSupportedException("The stand-in intersects planar faces only.");
    }

    public partial class PlanarFace
    {
        private const double OnFace = 1e-6;

        /// <summary>
        /// The point where the line passes through the face (its edges included); a line in the
        /// face's plane or beside it is disjoint.
        /// </summary>
        public override SetComparisonResult Intersect(Curve curve, out IntersectionResultArray results)
        {
            results = null;
            var line = curve as Line ?? throw new NotSupportedException("The stand-in intersects faces with lines only.");
            double along = line.Direction.DotProduct(FaceNormal);
            if (Math.Abs(along) < 1e-9)
            {
                return SetComparisonResult.Disjoint;
            }
            double parameter = (Origin - line.Origin).DotProduct(FaceNormal) / along;
            if (line.IsBound && (parameter < -OnFace || parameter > line.Length + OnFace))
            {
                return SetComparisonResult.Disjoint;
            }
            XYZ point = line.Origin + line.Direction * parameter;
            if (!Contains(point))
            {
                return SetComparisonResult.Disjoint;
            }
            results = new IntersectionResultArray();
            results.Items.Add(new IntersectionResult { XYZPoint = point });
            return SetComparisonResult.Overlap;
        }

        /// <summary>
        /// Whether a point of the plane lies inside the loops or on an edge: a ray from it crosses
        /// the edges an odd number of times.
        /// </summary>
        private bool Contains(XYZ point)
        {
            XYZ u = (Math.Abs(FaceNormal.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisX).CrossProduct(FaceNormal).Normalize();
            XYZ v = FaceNormal.CrossProduct(u);
            bool inside = false;
            foreach (Curve edge in EdgeLoops.Items.SelectMany(loop => loop.Items).Select(e => e.AsCurve()))
            {
                if (edge.Distance(point) <= OnFace)
                {
                    return true;
                }
                XYZ a = edge.GetEndPoint(0) - point;
                XYZ b = edge.GetEndPoint(1) - point;
                double au = a.DotProduct(u), av = a.DotProduct(v), bu = b.DotProduct(u), bv = b.DotProduct(v);
                if ((av > 0) != (bv > 0) && au + (bu - au) * (0 - av) / (bv - av) > 0)
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }
}
