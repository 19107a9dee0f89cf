using Autodesk.Revit.DB;
using System;
using System.Linq;

namespace DallaZo.ElementUtils
{
    public static class FilteredElementCollectorUtils
    {
        /// <summary>
        /// Passes the elements of the model categories (not annotations) of the document.
        /// </summary>
        public static ElementMulticategoryFilter ModelCategoriesMultiFilter(Document doc)
        {
            return new ElementMulticategoryFilter(Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>()
                .Where(x => x != BuiltInCategory.INVALID && Category.GetCategory(doc, x)?.CategoryType == CategoryType.Model)
                .ToList());
        }
    }
}
