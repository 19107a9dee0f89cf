using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace DallaZo.Revit.Extentions.InsertElements.VirtualGrid.Grouping
{
    /// <summary>
    /// Finds the elements of a virtual grid group.
    /// </summary>
    public interface IGroupingManager
    {
        List<FamilyInstance> GetGroupElementsVG(Space space, string groupID);
    }
}
