using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace DallaZo.ElementUtils
{
    /// <summary>
    /// Categories of a document's elements.
    /// </summary>
    public static class CategoryUtils
    {
        /// <summary>
        /// The categories, by name, a user can choose from: those of the given elements (of all the
        /// document's elements, not types, when none are given) less the excluded ones, only the
        /// allowed categories, and only through elements that pass isElementValid. A null filter lets
        /// everything through.
        /// </summary>
        public static Dictionary<string, Category> ChooseCategory(Document doc, ICollection<Element> elements, ICollection<ElementId> excludedElementIds, HashSet<int> allowedCategoryIds, Func<Element, bool> isElementValid)
        {
            var categories = new Dictionary<string, Category>();
            foreach (Element element in elements ?? new FilteredElementCollector(doc).ToElements())
            {
                Category category = element.Category;
                if (category == null || element is ElementType || categories.ContainsKey(category.Name)
                    || excludedElementIds?.Contains(element.Id) == true
                    || allowedCategoryIds?.Contains(category.Id.IntegerValue) == false
                    || isElementValid?.Invoke(element) == false)
                {
                    continue;
                }
                categories.Add(category.Name, category);
            }
            return categories;
        }

        /// <summary>
        /// The document's category of the built-in category, or null.
        /// </summary>
        public static Category GetCategory(Document doc, BuiltInCategory category)
        {
            try
            {
                return Category.GetCategory(doc, category);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The name the document shows for the built-in category.
        /// </summary>
        public static string GetLabelForBuiltinCategory(this Document doc, BuiltInCategory category)
        {
            return GetCategory(doc, category)?.Name ?? category.ToString();
        }

        public static BuiltInCategory GetBuiltInCategory(this Category category)
        {
            return (BuiltInCategory)category.Id.IntegerValue;
        }
    }
}
