using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace DallaZo.ElementUtils.SelectionFilter
{
    /// <summary>
    /// A filter that leaves the decision to the filter it holds, which a derived filter sets.
    /// </summary>
    public class NestedSelectionFilter : ISelectionFilter
    {
        public ISelectionFilter Filter { get; set; }

        public bool AllowElement(Element elem)
        {
            return Filter?.AllowElement(elem) == true;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return Filter?.AllowReference(reference, position) == true;
        }
    }
}
