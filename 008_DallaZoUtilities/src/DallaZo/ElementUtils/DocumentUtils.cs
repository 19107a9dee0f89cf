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
    }
}
