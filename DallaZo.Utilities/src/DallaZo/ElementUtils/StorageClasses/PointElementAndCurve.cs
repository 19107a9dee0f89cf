using Autodesk.Revit.DB;

namespace DallaZo.ElementUtils.StorageClasses
{
    /// <summary>
    /// A point of an element's location curve where something is placed; RecalulatedPoint, when
    /// set, is where it was moved to and is taken in its place.
    /// </summary>
    public class PointElementAndCurve
    {
        public XYZ Point { get; set; }
        public XYZ RecalulatedPoint { get; set; }
    }
}
