using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Assembly.Utils
{
    /// <summary>
    /// The elements that make up an assembly of framing elements or details.
    /// </summary>
    public static class FrameAssemblyUtilities
    {
        /// <summary>
        /// The elements with, as asked, the parts made from them, the instances nested in them and
        /// the elements they host, gathered again from each one found; each element once.
        /// </summary>
        public static List<Element> GetAllElementsForAssemblyFromElements(List<Element> elements, bool includeParts, bool includeSubComponents, bool includeHostedElements)
        {
            var found = new Dictionary<ElementId, Element>();
            var toVisit = new Queue<Element>(elements);
            while (toVisit.Count > 0)
            {
                Element element = toVisit.Dequeue();
                if (found.ContainsKey(element.Id))
                {
                    continue;
                }
                found.Add(element.Id, element);
                var related = new List<Element>();
                if (includeParts)
                {
                    related.AddRange(new FilteredElementCollector(element.Document).OfClass(typeof(Part)).ToElements()
                        .Where(p => ((Part)p).GetSourceElementIds().Any(x => x.HostElementId == element.Id)));
                }
                if (includeSubComponents && element is FamilyInstance familyInstance)
                {
                    related.AddRange(familyInstance.GetSubComponentIds().Select(element.Document.GetElement));
                }
                if (includeHostedElements)
                {
                    related.AddRange(element.FindElementsHostetByElement(element.Document));
                }
                related.ForEach(toVisit.Enqueue);
            }
            return found.Values.ToList();
        }
    }
}
