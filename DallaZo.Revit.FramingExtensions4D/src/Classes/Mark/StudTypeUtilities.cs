using Autodesk.Revit.DB.Structure;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Config;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Mark
{
    public static class StudTypeUtilities
    {
        /// <summary>
        /// The localized name of a stud type. A text for the material and the configuration (a
        /// steel top stud, a log configuration's nogging) comes first, then the stud type's own
        /// text, then the stud type's name.
        /// </summary>
        public static string GetEnumName(StudType studType, ConfigurationType configurationType, StructuralMaterialType materialType, string tabTag)
        {
            string key = "enumStudType" + studType;
            return FramingLocalizationUtils.GetString(key + materialType + configurationType,
                FramingLocalizationUtils.GetString(key, studType.ToString()));
        }
    }
}
