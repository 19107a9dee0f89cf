using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace DallaZo.ElementUtils
{
    /// <summary>
    /// Deleting elements of a document.
    /// </summary>
    public static class DocumentUtils
    {
        public static void DeleteElement(Element element)
        {
            element.Document.Delete(element.Id);
        }

        /// <summary>
        /// Deletes the elements of the unique ids that are still in the document.
        /// </summary>
        public static void DeleteElements(Document doc, List<string> uniqueIds)
        {
            foreach (string uniqueId in uniqueIds)
            {
                Element element = CollectorUtils.GetElement(doc, uniqueId);
                if (element != null)
                {
                    DeleteElement(element);
                }
            }
        }

        /// <summary>
        /// Deletes each element on its own, so one that cannot be deleted (or went with an earlier
        /// one) does not stop the others.
        /// </summary>
        public static void DeleteElementsOneByOne(List<Element> elements, Document doc)
        {
            DeleteElementsOneByOne(elements.ConvertAll(e => e.Id), doc);
        }

        public static void DeleteElementsOneByOne(List<ElementId> elementIds, Document doc)
        {
            foreach (ElementId id in elementIds)
            {
                try
                {
                    doc.Delete(id);
                }
                catch
                {
                }
            }
        }
    }
}
