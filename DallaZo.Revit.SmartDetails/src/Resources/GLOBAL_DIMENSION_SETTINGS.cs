using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations;

namespace DallaZo.Revit.SmartDetails.Resources
{
    /// <summary>
    /// The shared parameters smart details write on hosts and details.
    /// </summary>
    public static class GLOBAL_DIMENSION_SETTINGS
    {
        public const string FM = "FM";

        /// <summary>
        /// The configuration a host's details were inserted by.
        /// </summary>
        public const string DC = "DC";

        /// <summary>
        /// When a host's details were inserted or last updated.
        /// </summary>
        public const string DETAILS_CREATED = "Details Created-Updated";

        /// <summary>
        /// The configuration that auto insert gives a host (a part: PDConfiguration).
        /// </summary>
        public const string SDConfiguration = "SD Configuration";

        public const string PDConfiguration = "PD Configuration";

        /// <summary>
        /// The document's categories of the details.
        /// </summary>
        public static List<Category> GetDetailsCategoriesForSharedParameters(Document doc)
        {
            return SmartDetailSupportedCategories.DetailCategoryToNameMap.Keys
                .Select(x => CategoryUtils.GetCategory(doc, x))
                .Where(x => x != null)
                .ToList();
        }
    }
}
