using Autodesk.Revit.DB;

namespace DallaZo.Geometry
{
    /// <summary>
    /// Point helpers.
    /// </summary>
    public static class PointUtils
    {
        /// <summary>
        /// How far the other point lies from this one along the direction: negative when it lies
        /// behind.
        /// </summary>
        public static double GetDistanceInVerctorWithSign(this XYZ point, XYZ other, XYZ direction)
        {
            return (other - point).DotProduct(direction.Normalize());
        }
    }
}
