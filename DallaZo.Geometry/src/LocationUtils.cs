using Autodesk.Revit.DB;

namespace DallaZo.Geometry
{
    /// <summary>
    /// Element location helpers.
    /// </summary>
    public static class LocationUtils
    {
        /// <summary>
        /// Gets the element's location curve, or null when it is placed by a point.
        /// </summary>
        public static LocationCurve GetLocationCurve(Element element)
        {
            return element.Location as LocationCurve;
        }

        public static Curve GetLocationCurveCurve(Element element)
        {
            return GetLocationCurve(element).Curve;
        }

        /// <summary>
        /// Gets the unit vector from the start to the end of the element's location curve.
        /// </summary>
        public static XYZ GetVectorOfElementLocationCurve(Element element)
        {
            return VectorUtils.GetVectorOfCurve(GetLocationCurveCurve(element));
        }

        public static XYZ GetVectorOfElementLocationLine(Element element)
        {
            return GetVectorOfElementLocationCurve(element);
        }
    }
}
