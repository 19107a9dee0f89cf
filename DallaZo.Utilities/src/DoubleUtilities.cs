using System.Linq;

namespace DallaZo.Utilities
{
    /// <summary>
    /// Comparisons of lengths and other doubles within a tolerance.
    /// </summary>
    public static class DoubleUtilities
    {
        /// <summary>
        /// Values closer than this count as equal.
        /// </summary>
        public const double Tolerance = 1e-6;

        public static bool IsDoublesEqual(double a, double b)
        {
            return System.Math.Abs(a - b) < Tolerance;
        }

        public static bool IsLessOrEqual(double a, double b)
        {
            return a < b || IsDoublesEqual(a, b);
        }

        public static bool IsMoreOrEqual(double a, double b)
        {
            return a > b || IsDoublesEqual(a, b);
        }

        public static bool IsMoreAndNotEqual(double a, double b)
        {
            return a > b && !IsDoublesEqual(a, b);
        }

        public static double GetMin(double[] values)
        {
            return values.Min();
        }
    }
}
