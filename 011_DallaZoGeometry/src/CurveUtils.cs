using Autodesk.Revit.DB;

namespace DallaZo.Geometry
{
    /// <summary>
    /// Curve helpers.
    /// </summary>
    public static class CurveUtils
    {
        /// <summary>
        /// Gets the start (0) or end (1) point of a bound curve.
        /// </summary>
        public static XYZ GetEndPoint(Curve curve, int index)
        {
            return curve.GetEndPoint(index);
        }
    }
}
