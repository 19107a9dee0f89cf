using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace DallaZo.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality
{
    /// <summary>
    /// Two vectors are equal when they are parallel, whichever way each points.
    /// </summary>
    public class ParallelVectorEqualityComparer : IEqualityComparer<XYZ>
    {
        private const double Tolerance = 1e-6;
        private const int HashDigits = 4;

        public bool Equals(XYZ vector1, XYZ vector2)
        {
            return vector1.Normalize().CrossProduct(vector2.Normalize()).GetLength() < Tolerance;
        }

        public int GetHashCode(XYZ vector)
        {
            // The direction is turned to one fixed sense first, so a vector and its negation hash
            // alike.
            XYZ v = vector.Normalize();
            bool negative = Math.Abs(v.X) > Tolerance ? v.X < 0 : Math.Abs(v.Y) > Tolerance ? v.Y < 0 : v.Z < 0;
            if (negative)
            {
                v = v.Negate();
            }
            return Math.Round(v.X, HashDigits).GetHashCode()
                ^ (Math.Round(v.Y, HashDigits).GetHashCode() * 397)
                ^ (Math.Round(v.Z, HashDigits).GetHashCode() * 7919);
        }
    }
}
