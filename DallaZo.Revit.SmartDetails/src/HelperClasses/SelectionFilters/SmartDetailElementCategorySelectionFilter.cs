/*
 * Accepts elements, but not element types, whose category is one of a set of built-in categories,
 * and never accepts references. A generic model passes only when it is a family instance whose
 * family is curve-based or curve-driven structural.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;

namespace DallaZo.Revit.SmartDetails.HelperClasses.SelectionFilters
{
    public class SmartDetailElementCategorySelectionFilter : ISelectionFilter
    {
        private readonly HashSet<BuiltInCategory> _allowedCategories;

        public SmartDetailElementCategorySelectionFilter(BuiltInCategory bic)
        {
            _allowedCategories = new HashSet<BuiltInCategory>
            {
                bic
            };
        }

        /// <summary>
        /// The caller's set is kept as is, so later changes to it change what the filter accepts.
        /// </summary>
        public SmartDetailElementCategorySelectionFilter(HashSet<BuiltInCategory> allowedCategories)
        {
            _allowedCategories = allowedCategories;
        }

        /// <summary>
        /// Virtual so subclasses can narrow or widen the element test.
        /// </summary>
        public virtual bool AllowElement(Element element)
        {
            if (element != null)
            {
                // Types share the category of their instances, so they are refused here to keep
                // them out of the pick.
                if (element is ElementType)
                {
                    return false;
                }
                if (element.Category != null)
                {
                    foreach (BuiltInCategory bic in _allowedCategories)
                    {
                        // Matches by comparing the enum's integer value with the category id, e.g.
                        // a beam in structural framing matches OST_StructuralFraming.
                        if ((int)bic == element.Category.Id.IntegerValue)
                        {
                            if (bic == BuiltInCategory.OST_GenericModel)
                            {
                                // A generic model that is not a FamilyInstance has no placement
                                // type and is refused.
                                var genericModel = element as FamilyInstance;
                                var familyPlacementType = genericModel?.Symbol.Family.FamilyPlacementType;
                                // For example, a work-plane-based generic model family instance
                                // gets WorkPlaneBased here and is refused, while a curve-based one
                                // falls through to true.
                                if (familyPlacementType != FamilyPlacementType.CurveDrivenStructural && familyPlacementType != FamilyPlacementType.CurveBased)
                                {
                                    return false;
                                }
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool AllowReference(Reference refer, XYZ point)
        {
            return false;
        }
    }
}
