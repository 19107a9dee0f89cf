/*
 * Accepts an element when SmartDetailSupportedCategories supports its category and the per-kind
 * rules below pass; any exception during these checks counts as refusal. Walls, parts and roofs
 * are judged by SmartDetailSupportedCategories, fabrication parts always pass, and generic model,
 * structural framing and structural column family instances pass or fail on host and placement
 * type. Every reference is accepted.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;

namespace DallaZo.Revit.SmartDetails.HelperClasses.SelectionFilters
{
    public class SmartDetailsSelectionFilter : ISelectionFilter
    {
        public SmartDetailsSelectionFilter()
        {
        }

        public bool AllowElement(Element elem)
        {
            try
            {
                if (SmartDetailSupportedCategories.IsCategorySupported(elem))
                {
                    // Only elements in a supported category reach the per-kind rules; others fall
                    // to false.
                    return IsSuportedCategoryElementValid(elem);
                }
            }
            catch { }
            return false;
            
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }

        private  bool IsSuportedCategoryElementValid(Element elem)
        {
            // Category is used without a null check; a failure here is caught by AllowElement.
            BuiltInCategory bic = elem.Category.GetBuiltInCategory();
            if (bic == BuiltInCategory.OST_Walls)
            {
                return SmartDetailSupportedCategories.IsWallSupportedForDetails(elem as Wall);
            }
            else if (bic == BuiltInCategory.OST_Parts)
            {
                return SmartDetailSupportedCategories.IsPartSupportedForDetails(elem);
            }
            else if (elem is RoofBase)
            {
                // The true flag is passed on to the roof check unchanged.
                return SmartDetailSupportedCategories.IsRoofSupportedForDetailsHost(elem as RoofBase, true);
            }
            else if (elem is FabricationPart)
            {
                return true;
            }
            else if (elem is FamilyInstance)
            {
                // Family instances outside these three categories skip all rules and reach the
                // final true.
                if (bic == BuiltInCategory.OST_GenericModel || bic == BuiltInCategory.OST_StructuralFraming || bic == BuiltInCategory.OST_StructuralColumns)
                {
                    var familyInstance = elem as FamilyInstance;
                    // Unhosted instances pass unless work-plane based or one-level based; in those
                    // two cases only structural framing passes.
                    if (familyInstance.Host == null)
                    {
                        if (familyInstance.Symbol.Family.FamilyPlacementType != FamilyPlacementType.WorkPlaneBased && 
                            familyInstance.Symbol.Family.FamilyPlacementType != FamilyPlacementType.OneLevelBased)
                        {
                            return true;
                        }
                        else
                        {
                            // For example, an unhosted one-level-based structural column fails
                            // this test and ends at false.
                            if (bic == BuiltInCategory.OST_StructuralFraming || bic == BuiltInCategory.OST_Walls)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        if (familyInstance.Host != null)
                        {
                            // Hosted structural framing passes when its host has no persisted
                            // IHInfo.
                            if (bic == BuiltInCategory.OST_StructuralFraming || bic == BuiltInCategory.OST_Walls)
                            {
                                var ihInfo = IHInfo.GetPersisted(familyInstance.Host);
                                if (ihInfo == null)
                                {
                                    return true;
                                }
                                else 
                                {
                                    // With IHInfo on the host, framing still passes if hosted on a
                                    // Level and the family is not work-plane based.
                                    if (familyInstance.Host is Level)
                                    {
                                        if (familyInstance.Symbol.Family.FamilyPlacementType != FamilyPlacementType.WorkPlaneBased)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                            else 
                            {
                                // Hosted generic models and columns pass only when the host is a
                                // Level and the family is not work-plane based.
                                if (familyInstance.Host is Level)
                                {
                                    if (familyInstance.Symbol.Family.FamilyPlacementType != FamilyPlacementType.WorkPlaneBased)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    return false;
                }
            }
            // Elements of a supported category that match none of the kinds above are accepted.
            return true;
        }
    }
}
