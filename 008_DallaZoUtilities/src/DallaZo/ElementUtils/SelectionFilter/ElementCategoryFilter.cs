using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace DallaZo.ElementUtils.SelectionFilter
{
    /// <summary>
    /// Lets the user pick elements of the category only.
    /// </summary>
    public class ElementCategoryFilter : ISelectionFilter
    {
        private readonly BuiltInCategory _category;

        public ElementCategoryFilter(BuiltInCategory category)
        {
            _category = category;
        }

        public bool AllowElement(Element elem)
        {
            return elem.IsElementOfCategory(_category);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
