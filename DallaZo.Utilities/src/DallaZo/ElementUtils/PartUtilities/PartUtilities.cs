using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.ElementUtils.PartUtilities
{
    public static class PartUtilities
    {
        /// <summary>
        /// The element the part was made from (through the parts a merged part was made from);
        /// null when it is gone.
        /// </summary>
        public static Element GetPartsHost(Part part)
        {
            Element source = part.GetSourceElementIds().Select(x => part.Document.GetElement(x.HostElementId)).FirstOrDefault(x => x != null);
            return source is Part sourcePart ? GetPartsHost(sourcePart) : source;
        }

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
