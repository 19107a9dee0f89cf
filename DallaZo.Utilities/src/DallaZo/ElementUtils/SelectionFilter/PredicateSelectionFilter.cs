/*
 * Wraps a predicate as a selection filter: an element passes exactly when the predicate returns
 * true.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace DallaZo.ElementUtils.SelectionFilter
{
    /// <summary>
    /// Lets the user pick the elements the predicate allows.
    /// </summary>
    public class PredicateSelectionFilter : ISelectionFilter
    {
        private readonly Predicate<Element> _predicate;

        public PredicateSelectionFilter(Predicate<Element> predicate)
        {
            _predicate = predicate;
        }

        public bool AllowElement(Element elem)
        {
            return _predicate(elem);
        }

        /// <summary>
        /// Refusing every reference means face, edge or point picks find nothing to select.
        /// </summary>
        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
