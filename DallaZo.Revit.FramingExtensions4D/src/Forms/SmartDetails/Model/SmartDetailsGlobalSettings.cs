using System.Collections.Generic;
using Ac.Mui;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// The editions of the smart-details tool.
    /// </summary>
    public enum SmartDetailsToolType
    {
        SmartDetails,
        MepHangers
    }

    public static class SmartDetailsToolTypeExtensions
    {
        /// <summary>
        /// True in the MEP hangers edition.
        /// </summary>
        public static bool IsMepHanges(this SmartDetailsToolType toolType)
        {
            return toolType == SmartDetailsToolType.MepHangers;
        }
    }

    /// <summary>
    /// Settings of the running tool shared by its commands.
    /// </summary>
    public static class SmartDetailsGlobalSettings
    {
        /// <summary>
        /// The edition running, set when the add-in starts.
        /// </summary>
        public static SmartDetailsToolType SmartDetailsToolType { get; set; } = SmartDetailsToolType.SmartDetails;

        /// <summary>
        /// The label key of each host category's configuration folder, by the category's display
        /// name (Revit's names, "Generic Model" for generic models).
        /// </summary>
        private static readonly Dictionary<string, string> RepositoryFolderLabels = new Dictionary<string, string>
        {
            { "Walls", "labelWalls" }, { "Floors", "labelFloors" }, { "Roofs", "labelRoofs" },
            { "Structural Framing", "labelStructFraming" }, { "Structural Columns", "labelStructColumns" },
            { "Columns", "labelColumns" }, { "Structural Foundations", "labelStructFoundations" },
            { "Generic Model", "labelGenericModel" }, { "Parts", "labelParts" }, { "Ducts", "labelDucts" },
            { "Pipes", "labelPipes" }, { "Conduits", "labelConduits" }, { "Cable Trays", "labelCableTrays" }
        };

        /// <summary>
        /// The name of the folder that keeps a host category's configurations (its localized
        /// label); a name that is no host category's is the folder's name itself.
        /// </summary>
        public static string ConvertFromCategoryDisplayNameToRepositoryFolderName(string categoryDisplayName)
        {
            return RepositoryFolderLabels.TryGetValue(categoryDisplayName ?? "", out var label) ? Localization.GetString(label) : categoryDisplayName;
        }
    }
}
