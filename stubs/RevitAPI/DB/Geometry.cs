// Stand-in for the Revit API (Plane, Transform, BoundingBoxXYZ, Outline, IntersectionResult): real
// vector math.
using System;

namespace Autodesk.Revit.DB
{
    public class Plane : GeometryObject
    {
        private Plane(XYZ normal, XYZ origin)
        {
            Normal = normal.Normalize();
            Origin = origin;
        }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            if (normal.IsZeroLength())
            {
                throw new ArgumentException("The normal is a zero-length vector.");
            }
            return new Plane(normal, origin);
        }

        public XYZ Normal { get; }
        public XYZ Origin { get; }
    }

    public class Transform
    {
        public static Transform Identity => CreateTranslation(XYZ.Zero);

        public static Transform CreateTranslation(XYZ vector) =>
            new Transform { Origin = vector, BasisX = XYZ.BasisX, BasisY = XYZ.BasisY, BasisZ = XYZ.BasisZ };

        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }

        public XYZ OfVector(XYZ v) => BasisX * v.X + BasisY * v.Y + BasisZ * v.Z;
        public XYZ OfPoint(XYZ p) => Origin + OfVector(p);

        /// <summary>
        /// The transform back (the bases are taken as orthonormal, as Revit's placements are).
        /// </summary>
        public Transform Inverse
        {
            get
            {
                // Transposing the bases inverts only a pure rotation. For a transform with scaling
                // or shear, this result differs from Revit's, which inverts the full matrix.
                var inverse = new Transform
                {
                    Origin = XYZ.Zero,
                    BasisX = new XYZ(BasisX.X, BasisY.X, BasisZ.X),
                    BasisY = new XYZ(BasisX.Y, BasisY.Y, BasisZ.Y),
                    BasisZ = new XYZ(BasisX.Z, BasisY.Z, BasisZ.Z),
                };
                inverse.Origin = inverse.OfVector(Origin).Negate();
                return inverse;
            }
        }
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
        public Transform Transform { get; set; } = Transform.Identity;
    }

    public class Outline
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint)
        {
            MinimumPoint = minimumPoint;
            MaximumPoint = maximumPoint;
        }

        public Outline(Outline outline) : this(outline.MinimumPoint, outline.MaximumPoint) { }

        public XYZ MinimumPoint { get; set; }
        public XYZ MaximumPoint { get; set; }

        public void AddPoint(XYZ p)
        {
            MinimumPoint = new XYZ(Math.Min(MinimumPoint.X, p.X), Math.Min(MinimumPoint.Y, p.Y), Math.Min(MinimumPoint.Z, p.Z));
            MaximumPoint = new XYZ(Math.Max(MaximumPoint.X, p.X), Math.Max(MaximumPoint.Y, p.Y), Math.Max(MaximumPoint.Z, p.Z));
        }

        /// <summary>
        /// True when the boxes overlap or lie within tolerance of each other on every axis.
        /// </summary>
        public bool Intersects(Outline other, double tolerance)
        {
            for (int i = 0; i < 3; i++)
            {
                if (MinimumPoint[i] > other.MaximumPoint[i] + tolerance || other.MinimumPoint[i] > MaximumPoint[i] + tolerance)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class IntersectionResult
    {
        public XYZ XYZPoint { get; internal set; }
        public double Distance { get; internal set; }
    }
}
