/*
 * Accepts elements that SmartDetailSupportedCategories.IsSuppordedDetail reports as supported,
 * treating any exception as refusal, and accepts every reference.
 */
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace DallaZo.Revit.SmartDetails.HelperClasses.SelectionFilters
{
    public class SmartInsertionDetailsSelectionFilter : ISelectionFilter
    {
        public SmartInsertionDetailsSelectionFilter()
        {
        }

        public bool AllowElement(Element elem)
        {
            try
            {
                return SmartDetailSupportedCategories.IsSuppordedDetail(elem);
            }
            catch { }
            return false;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
