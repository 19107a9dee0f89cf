using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.ElementUtils
{
    /// <summary>
    /// Queries of a document's elements.
    /// </summary>
    public static class CollectorUtils
    {
        /// <summary>
        /// Gets the elements of the document that are of the class.
        /// </summary>
        public static List<Element> GetElementsOfCategoryClass(Document doc, Type type)
        {
            return new FilteredElementCollector(doc).OfClass(type).ToElements().ToList();
        }

        /// <summary>
        /// Gets the elements of the document that are of the category.
        /// </summary>
        public static List<Element> GetElementsOfCategory(Document doc, BuiltInCategory category)
        {
            return new FilteredElementCollector(doc).OfCategory(category).ToElements().ToList();
        }

        /// <summary>
        /// The element of the unique id, or null (also for an empty id).
        /// </summary>
        public static Element GetElement(Document doc, string uniqueId)
        {
            return string.IsNullOrEmpty(uniqueId) ? null : doc.GetElement(uniqueId);
        }

        /// <summary>
        /// The element of the integer id, or null.
        /// </summary>
        public static Element GetElement(Document doc, int elementId)
        {
            return doc.GetElement(new ElementId(elementId));
        }

        /// <summary>
        /// The first element of the class with the name, or null.
        /// </summary>
        public static T GetElementByName<T>(Document doc, string name) where T : Element
        {
            return new FilteredElementCollector(doc).OfClass(typeof(T)).OfType<T>().FirstOrDefault(x => x.Name == name);
        }

        /// <summary>
        /// The document's category of the id, or null.
        /// </summary>
        public static Category GetCategory(Document doc, int categoryId)
        {
            return CategoryUtils.GetCategory(doc, (BuiltInCategory)categoryId);
        }
    }
}
