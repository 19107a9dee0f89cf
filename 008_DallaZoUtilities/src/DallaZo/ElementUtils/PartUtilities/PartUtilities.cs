using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.ElementUtils.PartUtilities
{
    public static class PartUtilities
    {
        /// <summary>
        /// The parts made from the element.
        /// </summary>
        public static List<Element> GetAllParts(Element element)
        {
            return new FilteredElementCollector(element.Document).OfClass(typeof(Part))
                .Where(x => ((Part)x).GetSourceElementIds().Any(id => id.HostElementId == element.Id))
                .ToList();
        }
    }
}
