// Stand-in for the Revit API (ElementFilter, BoundingBoxIntersectsFilter): filters for
// FilteredElementCollector.WherePasses.
namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter
    {
        public abstract bool PassesFilter(Element element);
    }

    /// <summary>
    /// Passes the elements whose bounding box meets the outline.
    /// </summary>
    public class BoundingBoxIntersectsFilter : ElementFilter
    {
        private readonly Outline _outline;

        public BoundingBoxIntersectsFilter(Outline outline) { _outline = outline; }

        public override bool PassesFilter(Element element)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(null);
            return box != null && _outline.Intersects(new Outline(box.Min, box.Max), 0);
        }
    }
}
