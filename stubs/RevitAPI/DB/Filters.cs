// Stand-in for the Revit API (ElementFilter, BoundingBoxIntersectsFilter, ElementCategoryFilter,
// LogicalOrFilter): filters for FilteredElementCollector.WherePasses.
using System.Collections.Generic;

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

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly BuiltInCategory _category;

        public ElementCategoryFilter(BuiltInCategory category) { _category = category; }

        public override bool PassesFilter(Element element) => element.Category?.Id.IntegerValue == (int)_category;
    }

    public class LogicalOrFilter : ElementFilter
    {
        private readonly IList<ElementFilter> _filters;

        public LogicalOrFilter(IList<ElementFilter> filters) { _filters = filters; }

        public override bool PassesFilter(Element element) => System.Linq.Enumerable.Any(_filters, f => f.PassesFilter(element));
    }
}
