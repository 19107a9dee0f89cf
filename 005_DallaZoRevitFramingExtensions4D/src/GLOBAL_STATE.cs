using Autodesk.Revit.DB.Structure;

namespace DallaZo.Revit.FramingExtensions4D
{
    /// <summary>
    /// The state of the running framing tool.
    /// </summary>
    public static class GLOBAL_STATE
    {
        /// <summary>
        /// The folder, in the product's folder of the roaming application data, of the settings
        /// that stay put whatever folder the user chooses for configurations.
        /// </summary>
        public static string CommonSettingFolderName = "Common Settings";

        /// <summary>
        /// The material the running tool frames with; the tool sets it when it starts.
        /// </summary>
        public static StructuralMaterialType CurrentStructuralMaterialType = StructuralMaterialType.Wood;

        public static bool IsWoodTool()
        {
            return CurrentStructuralMaterialType == StructuralMaterialType.Wood;
        }
    }
}
