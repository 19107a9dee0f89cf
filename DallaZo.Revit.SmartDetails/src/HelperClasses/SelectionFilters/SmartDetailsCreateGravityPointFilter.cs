/*
 * Builds a selection filter that accepts an element when either SmartDetailsSelectionFilter
 * accepts it or the category filter for structural framing and generic models does, and hands the
 * combination to the NestedSelectionFilter base.
 */
using DallaZo.ElementUtils.SelectionFilter;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using ElementCategoryFilter = DallaZo.ElementUtils.SelectionFilter.ElementCategoryFilter;

namespace DallaZo.Revit.SmartDetails.HelperClasses.SelectionFilters
{
    public class SmartDetailsCreateGravityPointFilter : NestedSelectionFilter
    {
        private  readonly  ISelectionFilter _detailsFilter = new SmartDetailsSelectionFilter();
        private readonly ISelectionFilter _additionalFilter = new ElementCategoryFilter(new[] { BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_GenericModel }, false, null);
        public SmartDetailsCreateGravityPointFilter()
        {
            // Field initialisers run before this body, so both filters exist when the OR filter is
            // built.
            this.Filter = new LogicalOrSelectionFilter(new[] { _detailsFilter, _additionalFilter });
        }
    }
}
