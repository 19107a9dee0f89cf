using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.ElementUtils
{
    /// <summary>
    /// Getting and deleting a document's elements.
    /// </summary>
    public static class DocumentUtils
    {
        /// <summary>
        /// The elements of the ids that are in the document.
        /// </summary>
        public static List<Element> GetElements(this Document doc, ICollection<ElementId> ids)
        {
            return ids.Select(doc.GetElement).Where(x => x != null).ToList();
        }

        public static void DeleteElements(this ICollection<ElementId> ids, Document doc)
        {
            foreach (ElementId id in ids.ToList())
            {
                doc.Delete(id);
            }
        }

        public static void Delete<T>(IEnumerable<T> elements, Document doc) where T : Element
        {
            elements.Select(x => x.Id).ToList().DeleteElements(doc);
        }

        public static void DeleteElement(Element element)
        {
            element.Document.Delete(element.Id);
        }

        /// <summary>
        /// Deletes the elements of the ids that are still in the document.
        /// </summary>
        public static void DeleteElement(Document doc, List<ElementId> elementIds)
        {
            doc.GetElements(elementIds).ForEach(DeleteElement);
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
