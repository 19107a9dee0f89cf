/*
 * Passes an element or reference when at least one held filter does, asking the filters in order
 * and stopping at the first that passes.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.ElementUtils.SelectionFilter
{
    /// <summary>
    /// Allows what any of its filters allows.
    /// </summary>
    public class LogicalOrSelectionFilter : ISelectionFilter
    {
        private readonly List<ISelectionFilter> _filters;

        public LogicalOrSelectionFilter(IEnumerable<ISelectionFilter> filters)
        {
            // The filters are copied once so that a lazy sequence is not re-enumerated on each
            // check; an empty list passes nothing.
            _filters = filters.ToList();
        }

        public bool AllowElement(Element elem)
        {
            return _filters.Any(f => f.AllowElement(elem));
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return _filters.Any(f => f.AllowReference(reference, position));
        }
    }
}
