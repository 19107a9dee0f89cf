// Stand-in for the Revit API (BoundingBoxXYZ): an element's box.
namespace Autodesk.Revit.DB
{
    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
    }
}
