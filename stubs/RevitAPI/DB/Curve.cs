// Stand-in for the Revit API (Curve, Line): bound and unbound lines with real vector math.
using System;

namespace Autodesk.Revit.DB
{
    public abstract class GeometryObject
    {
    }

    public abstract class Curve : GeometryObject
    {
        public abstract XYZ GetEndPoint(int index);
        public abstract bool IsBound { get; }
        public abstract double Length { get; }

        /// <summary>
        /// In this stub only Line overrides Project, so projecting onto any other curve, and
        /// Distance with it, throws NotSupportedException, unlike Revit, which projects onto any
        /// curve.
        /// </summary>
        public virtual IntersectionResult Project(XYZ point) =>
            throw new NotSupportedException("The stand-in projects onto lines only.");

        public double Distance(XYZ point) => Project(point).Distance;

        /// <summary>
        /// Likewise only lines can be transformed here, while Revit's CreateTransformed works on
        /// every kind of curve.
        /// </summary>
        public virtual Curve CreateTransformed(Transform transform) =>
            throw new NotSupportedException("The stand-in transforms lines only.");
    }

    public class Line : Curve
    {
        private readonly XYZ _start;
        private readonly XYZ _end;

        private Line(XYZ origin, XYZ direction, XYZ end, bool bound)
        {
            Origin = origin;
            Direction = direction;
            _start = origin;
            _end = end;
            IsBound = bound;
        }

        public static Line CreateBound(XYZ start, XYZ end)
        {
            if (start.IsAlmostEqualTo(end))
            {
                throw new ArgumentException("The points are too close.");
            }
            return new Line(start, end.Subtract(start).Normalize(), end, true);
        }

        public static Line CreateUnbound(XYZ origin, XYZ direction) =>
            new Line(origin, direction.Normalize(), null, false);

        public XYZ Origin { get; }
        public XYZ Direction { get; }
        public override bool IsBound { get; }
        public override double Length => IsBound ? _start.DistanceTo(_end) : double.PositiveInfinity;

        public override XYZ GetEndPoint(int index)
        {
            if (!IsBound)
            {
                throw new InvalidOperationException("The curve is unbound.");
            }
            if (index != 0 && index != 1)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            return index == 0 ? _start : _end;
        }

        /// <summary>
        /// The nearest point of the line; a bound line ends at its end points.
        /// </summary>
        public override IntersectionResult Project(XYZ point)
        {
            double parameter = (point - Origin).DotProduct(Direction);
            if (IsBound)
            {
                parameter = Math.Max(0, Math.Min(Length, parameter));
            }
            XYZ nearest = Origin + Direction * parameter;
            return new IntersectionResult { XYZPoint = nearest, Distance = nearest.DistanceTo(point) };
        }

        public override Curve CreateTransformed(Transform transform) => IsBound
            ? CreateBound(transform.OfPoint(_start), transform.OfPoint(_end))
            : CreateUnbound(transform.OfPoint(Origin), transform.OfVector(Direction));
    }
}
