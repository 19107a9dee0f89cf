/*
 * Decides what the user may pick. An element passes when its category's id equals one of the given
 * built-in categories and the optional condition holds, and a reference passes only when the
 * constructor flag allows it.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System;
using System.Linq;

namespace DallaZo.ElementUtils.SelectionFilter
{
    /// <summary>
    /// Allows the elements of the categories that meet the condition (none: all of them).
    /// </summary>
    public class ElementCategoryFilter : ISelectionFilter
    {
        private readonly BuiltInCategory[] _categories;
        private readonly bool _allowReference;
        private readonly Predicate<Element> _condition;

        public ElementCategoryFilter(params BuiltInCategory[] categories) : this(categories, false, null)
        {
        }

        public ElementCategoryFilter(BuiltInCategory[] categories, bool allowReference, Predicate<Element> condition)
        {
            _categories = categories;
            _allowReference = allowReference;
            _condition = condition;
        }

        public bool AllowElement(Element elem)
        {
            // The category is matched by comparing each enum's integer value with the category id.
            // An element without a category fails, and with an empty category array no element
            // passes.
            return elem?.Category != null
                && _categories.Any(c => (int)c == elem.Category.Id.IntegerValue)
                && (_condition == null || _condition(elem));
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return _allowReference;
        }
    }
}
