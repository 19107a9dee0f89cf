using DallaZo.ElementUtils.SelectionFilter;
using Autodesk.Revit.UI.Selection;

namespace DallaZo.Revit.SmartDetails.HelperClasses.SelectionFilters
{
    /// <summary>
    /// Allows the elements that support detail placements and the inserted details that have a
    /// host.
    /// </summary>
    public class IsSupportedHostOrDetailSelectionFilter : NestedSelectionFilter
    {
        public IsSupportedHostOrDetailSelectionFilter()
        {
            this.Filter = new LogicalOrSelectionFilter(new ISelectionFilter[] { new SmartDetailsSelectionFilter(), new IsInsertedDetailSelectionFilter() });
        }
    }
}
