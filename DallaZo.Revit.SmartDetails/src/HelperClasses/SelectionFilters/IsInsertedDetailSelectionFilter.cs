/*
 * Selection filter that accepts only elements whose cached inserted-detail info has host info, and
 * never accepts references. After picking, GetSmartDetailsHost returns the info cached while
 * filtering.
 */
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace DallaZo.Revit.SmartDetails.HelperClasses.SelectionFilters
{
    public class IsInsertedDetailSelectionFilter : ElementIsInsertedDetailCache, ISelectionFilter
    {
        public IsInsertedDetailSelectionFilter() : base(insertedDetailAndHost =>
        {
            return insertedDetailAndHost?.DetailHostInfo?.HostInfo != null;
        })
        {
        }

        public bool AllowElement(Element elem)
        {
            // Elements that are no longer valid objects are refused before any lookup, so they
            // never enter the cache.
            return elem?.IsValidObject == true && IsValid(elem);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }

        public InsertedDetailAndHost GetSmartDetailsHost(Element element)
        {
            // An element never passed through AllowElement is not in the cache and yields null.
            if (IsInCache(element.UniqueId))
            {
                return Cache[element.UniqueId];
            }
            return null;
        }
    }
}
