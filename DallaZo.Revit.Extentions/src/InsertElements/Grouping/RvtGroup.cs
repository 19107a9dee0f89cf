using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace DallaZo.Revit.Extentions.InsertElements.Grouping
{
    /// <summary>
    /// Groups of inserted elements, kept by the group id each element holds in a parameter.
    /// </summary>
    public static class RvtGroup
    {
        /// <summary>
        /// The parameter that holds the id of an inserted element's group.
        /// </summary>
        public const string GroupIdParameterName = "GroupID";

        /// <summary>
        /// Gets the family instances of the virtual grid group that stand in the space.
        /// </summary>
        public static List<FamilyInstance> GetGroupElementsVG(Space space, string groupID)
        {
            return new FilteredElementCollector(space.Document)
                .OfClass(typeof(FamilyInstance))
                .Cast<FamilyInstance>()
                .Where(fi => fi.Space != null && fi.Space.Id == space.Id
                    && fi.LookupParameter(GroupIdParameterName)?.AsString() == groupID)
                .ToList();
        }
    }
}
