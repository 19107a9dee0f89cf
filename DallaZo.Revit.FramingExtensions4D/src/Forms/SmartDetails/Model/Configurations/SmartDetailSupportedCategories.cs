using Ac.Revit.Framing4D.UI.ViewModels.FrameHostTypes;
using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations
{
    /// <summary>
    /// The categories of elements that host smart details, by edition, and of the details.
    /// </summary>
    public static class SmartDetailSupportedCategories
    {
        private static readonly BuiltInCategory[] HostCategories =
        {
            BuiltInCategory.OST_Walls, BuiltInCategory.OST_Floors, BuiltInCategory.OST_Roofs,
            BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_Columns,
            BuiltInCategory.OST_StructuralFoundation, BuiltInCategory.OST_GenericModel, BuiltInCategory.OST_Parts
        };

        /// <summary>
        /// The MEP hangers edition adds them.
        /// </summary>
        private static readonly BuiltInCategory[] MepHostCategories =
        {
            BuiltInCategory.OST_DuctCurves, BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_Conduit, BuiltInCategory.OST_CableTray
        };

        /// <summary>
        /// The categories of the inserted details, with their names.
        /// </summary>
        public static Dictionary<BuiltInCategory, string> DetailCategoryToNameMap { get; } = new Dictionary<BuiltInCategory, string>
        {
            { BuiltInCategory.OST_GenericModel, "Generic Models" },
            { BuiltInCategory.OST_StructuralFraming, "Structural Framing" }
        };

        /// <summary>
        /// The display names of the host categories, as Revit names them.
        /// </summary>
        private static readonly Dictionary<BuiltInCategory, string> HostCategoryNames = new Dictionary<BuiltInCategory, string>
        {
            { BuiltInCategory.OST_Walls, "Walls" }, { BuiltInCategory.OST_Floors, "Floors" }, { BuiltInCategory.OST_Roofs, "Roofs" },
            { BuiltInCategory.OST_StructuralFraming, "Structural Framing" }, { BuiltInCategory.OST_StructuralColumns, "Structural Columns" },
            { BuiltInCategory.OST_Columns, "Columns" }, { BuiltInCategory.OST_StructuralFoundation, "Structural Foundations" },
            { BuiltInCategory.OST_GenericModel, "Generic Model" }, { BuiltInCategory.OST_Parts, "Parts" },
            { BuiltInCategory.OST_DuctCurves, "Ducts" }, { BuiltInCategory.OST_PipeCurves, "Pipes" },
            { BuiltInCategory.OST_Conduit, "Conduits" }, { BuiltInCategory.OST_CableTray, "Cable Trays" }
        };

        /// <summary>
        /// The display name of a host category; other categories give their enum name.
        /// </summary>
        public static string GetCategoryNameFromBuiltInCategory(BuiltInCategory category)
        {
            return HostCategoryNames.TryGetValue(category, out var name) ? name : category.ToString();
        }

        /// <summary>
        /// The host categories of the edition running.
        /// </summary>
        public static List<BuiltInCategory> GetSmartDetailBasedToolSupportedHostCategories()
        {
            return SmartDetailsGlobalSettings.SmartDetailsToolType.IsMepHanges()
                ? HostCategories.Concat(MepHostCategories).ToList()
                : HostCategories.ToList();
        }

        public static HashSet<int> GetAllowedHostCategoryHashSet()
        {
            return new HashSet<int>(GetSmartDetailBasedToolSupportedHostCategories().Select(x => (int)x));
        }

        public static bool IsCategorySupported(BuiltInCategory category)
        {
            return GetAllowedHostCategoryHashSet().Contains((int)category);
        }

        /// <summary>
        /// Whether the element is of a host category of the edition running.
        /// </summary>
        public static bool IsCategorySupported(Element element)
        {
            return element?.Category != null && GetAllowedHostCategoryHashSet().Contains(element.Category.Id.IntegerValue);
        }

        /// <summary>
        /// Details go on the walls that are framed: basic walls, not curtain or stacked ones.
        /// </summary>
        public static bool IsWallSupportedForDetails(Wall wall)
        {
            return wall != null && FrameHostTypesMegaConfig.IsWallTypeAllowed(wall.WallType);
        }

        /// <summary>
        /// A part hosts details when all it was made from does (merged parts through their
        /// parts).
        /// </summary>
        public static bool IsPartSupportedForDetails(Element element)
        {
            var part = element as Part;
            return part != null && part.GetSourceElementIds()
                .Select(x => part.Document.GetElement(x.HostElementId))
                .All(source => source != null && (source is Part ? IsPartSupportedForDetails(source) : IsCategorySupported(source)));
        }

        /// <summary>
        /// With checkCategory, only when the edition running hosts details on roofs.
        /// </summary>
        public static bool IsRoofSupportedForDetailsHost(RoofBase roof, bool checkCategory = true)
        {
            return roof != null && (!checkCategory || IsCategorySupported(roof));
        }

        /// <summary>
        /// Whether the element is a family instance of a detail category.
        /// </summary>
        public static bool IsSuppordedDetail(Element element)
        {
            return element is FamilyInstance && element.Category != null
                && DetailCategoryToNameMap.ContainsKey(element.Category.GetBuiltInCategory());
        }
    }
}
