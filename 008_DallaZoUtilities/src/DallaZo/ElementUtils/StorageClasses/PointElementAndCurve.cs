using Autodesk.Revit.DB;

namespace DallaZo.ElementUtils.StorageClasses
{
    /// <summary>
    /// A point of an element's location curve where something is placed; RecalulatedPoint, when
    /// set, is where it was moved to and is taken in its place.
    /// </summary>
    public class PointElementAndCurve
    {
        public PointElementAndCurve(XYZ point, Element element, Curve curve)
        {
            Point = point;
            Element = element;
            Curve = curve;
        }

        public XYZ Point { get; }
        public Element Element { get; }
        public Curve Curve { get; }
        public XYZ RecalulatedPoint { get; set; }
    }
}
