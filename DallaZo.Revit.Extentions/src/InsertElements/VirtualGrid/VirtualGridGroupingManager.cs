/*
 * Implements the grouping-manager contract for the virtual grid by passing each group-element
 * lookup straight to the shared static grouping helper.
 */
using System.Collections.Generic;
using DallaZo.Revit.Extentions.InsertElements.VirtualGrid.Grouping;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace DallaZo.Revit.Extentions.InsertElements.VirtualGrid
{
    /// <summary>
    /// VirtualGridGroupingManager.
    /// </summary>
    public class VirtualGridGroupingManager : IGroupingManager
    {
        /// <summary>
        /// GetGroupElementsVG.
        /// </summary>
        /// <param name="space">space.</param>
        /// <param name="groupID">groupID.</param>
        /// <returns>List of elements.</returns>
        public List<FamilyInstance> GetGroupElementsVG(Space space, string groupID)
        {
            // Arguments and result pass through unchanged, so null or unknown group IDs and empty
            // results are handled entirely by RvtGroup.GetGroupElementsVG.
            return InsertElements.Grouping.RvtGroup.GetGroupElementsVG(space, groupID);
        }
    }
}
