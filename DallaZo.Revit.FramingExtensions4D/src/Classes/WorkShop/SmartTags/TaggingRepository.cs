using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    public static class TaggingRepository
    {
        /// <summary>
        /// The tag types of the current document that tag the category (-1: the multi-category and
        /// generic tags), by unique id and "family: type" name. A new list on each call.
        /// </summary>
        public static List<GuidAndName> GetTagTypes(int category)
        {
            List<int> tagCategories = TaggingRule.GetCategoryTagFromCategory(category).Select(c => (int)c).ToList();
            return new FilteredElementCollector(GLOBAL_SETTINGS.DocumentStatic).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(s => s.Category != null && tagCategories.Contains(s.Category.Id.IntegerValue))
                .Select(s => new GuidAndName(s.UniqueId, s.FamilyName + ": " + s.Name))
                .ToList();
        }
    }
}
