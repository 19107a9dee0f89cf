/*
 * View model for a project name and error log items, kept sorted by message.
 */
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.Revit.FramingExtensions4D.Forms.FramingMissingTypes
{
    public class FramingMissingTypesLogerVm
    {
        public string ProjectName { get; set; } = "";
        public List<AssemblyErrorLogItemFraming> LogItems = FramingMissingTypesErrorLoger.LogItems; 
        
        public FramingMissingTypesLogerVm(List<AssemblyErrorLogItemFraming> logItems)
        {
            LogItems = logItems;
            // OrderBy followed by ToList builds a new sorted list, so the caller's list keeps its
            // own order.
            LogItems=LogItems.OrderBy(x=>x.Message).ToList();
        }

    }
}
