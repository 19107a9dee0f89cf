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
    }
}
