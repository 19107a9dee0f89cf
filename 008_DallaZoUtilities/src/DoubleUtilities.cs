namespace DallaZo.Utilities
{
    /// <summary>
    /// Compares lengths with a tolerance, so that values that differ only by rounding count as
    /// equal.
    /// </summary>
    public static class DoubleUtilities
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// True when a is greater than b by more than the tolerance.
        /// </summary>
        public static bool IsMoreAndNotEqual(double a, double b)
        {
            return a - b > Tolerance;
        }

        /// <summary>
        /// True when a is less than b or equal to it within the tolerance.
        /// </summary>
        public static bool IsLessOrEqual(double a, double b)
        {
            return a - b <= Tolerance;
        }
    }
}
