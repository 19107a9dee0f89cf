using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations;

namespace DallaZo.Revit.SmartDetails.HelperClasses.SelectionFilters
{
    /// <summary>
    /// Allows the elements that may host details: of a host category of the edition running, or
    /// fabrication parts; whether one is valid is checked after.
    /// </summary>
    public class AvailableHostsFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return !(elem is ElementType) && (elem is FabricationPart || SmartDetailSupportedCategories.IsCategorySupported(elem));
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
