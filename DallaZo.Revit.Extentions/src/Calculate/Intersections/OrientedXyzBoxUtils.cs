using System;
using Autodesk.Revit.DB;
using DallaZo.ElementUtils;

namespace DallaZo.Revit.Extentions.Calculate.Intersections
{
    /// <summary>
    /// Tests of beams against oriented boxes.
    /// </summary>
    public static class OrientedXyzBoxUtils
    {
        /// <summary>
        /// Gets the four long edges of a beam of the type placed on the line and facing the
        /// direction: the line moved by half the width along the facing and half the height across.
        /// </summary>
        public static void GetBeamLines(Line line, FamilySymbol fs, XYZ facing, out Line lineA, out Line lineB, out Line lineC, out Line lineD)
        {
            double width = 0, height = 0;
            BeamUtils.GetWidthAndHeight(fs, ref width, ref height);
            XYZ side = facing.Normalize() * (width / 2);
            XYZ up = line.Direction.CrossProduct(facing).Normalize() * (height / 2);
            lineA = Move(line, side + up);
            lineB = Move(line, side - up);
            lineC = Move(line, -side - up);
            lineD = Move(line, -side + up);
        }

        /// <summary>
        /// True when the line or any of the edges passes through the box; a line that only
        /// touches the box counts when includeIntersectionsOnEdge.
        /// </summary>
        public static bool IsIntersectingBox(OrientedXYZBox box, Line line, Line lineA, Line lineB, Line lineC, Line lineD, bool includeIntersectionsOnEdge)
        {
            double tolerance = includeIntersectionsOnEdge ? 1e-6 : -1e-6;
            foreach (Line item in new[] { line, lineA, lineB, lineC, lineD })
            {
                if (IsSegmentInBox(box, item.GetEndPoint(0), item.GetEndPoint(1), tolerance))
                {
                    return true;
                }
            }
            return false;
        }

        private static Line Move(Line line, XYZ vector)
        {
            return (Line)line.CreateTransformed(Transform.CreateTranslation(vector));
        }

        /// <summary>
        /// Clips the segment against the box's three slabs, each widened by the tolerance.
        /// </summary>
        private static bool IsSegmentInBox(OrientedXYZBox box, XYZ start, XYZ end, double tolerance)
        {
            double t0 = 0, t1 = 1;
            for (int i = 0; i < 3; i++)
            {
                double from = start.DotProduct(box.Axes[i]);
                double step = (end - start).DotProduct(box.Axes[i]);
                double min = box.Min[i] - tolerance, max = box.Max[i] + tolerance;
                if (Math.Abs(step) < 1e-12)
                {
                    if (from < min || from > max)
                    {
                        return false;
                    }
                    continue;
                }
                double a = (min - from) / step, b = (max - from) / step;
                t0 = Math.Max(t0, Math.Min(a, b));
                t1 = Math.Min(t1, Math.Max(a, b));
                if (t0 > t1)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
