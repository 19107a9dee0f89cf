using Autodesk.Revit.DB;

namespace DallaZo.Geometry
{
    /// <summary>
    /// Point helpers.
    /// </summary>
    public static class PointUtils
    {
        /// <summary>
        /// Gets how far the second point lies from the first along the direction: negative when it
        /// lies behind.
        /// </summary>
        public static double GetDistanceWithSign(XYZ from, XYZ to, XYZ direction)
        {
            return (to - from).DotProduct(direction.Normalize());
        }

        /// <summary>
        /// How far the other point lies from this one along the direction: negative when it lies
        /// behind.
        /// </summary>
        public static double GetDistanceInVerctorWithSign(this XYZ point, XYZ other, XYZ direction)
        {
            return GetDistanceWithSign(point, other, direction);
        }
    }
}
