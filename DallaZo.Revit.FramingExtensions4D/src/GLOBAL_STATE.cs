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

        /// <summary>
        /// The host the running tool frames; the tool sets it when it starts. Walls are the default.
        /// </summary>
        public static FrameHostTypes FRAME_HOST_TYPE = FrameHostTypes.Wall;

        public static StructuralMaterialType GetCurrentStructuralMaterialType()
        {
            return CurrentStructuralMaterialType;
        }

        public static bool IsWoodTool()
        {
            return CurrentStructuralMaterialType == StructuralMaterialType.Wood;
        }

        public static bool IsSteelTool()
        {
            return CurrentStructuralMaterialType == StructuralMaterialType.Steel;
        }

        public static bool IsConcreteTool()
        {
            return CurrentStructuralMaterialType == StructuralMaterialType.Concrete;
        }

        public static bool IsRoof()
        {
            return FRAME_HOST_TYPE == FrameHostTypes.Roof;
        }

        /// <summary>
        /// The host's name as captions show it, for example "Wall".
        /// </summary>
        public static string GetFrameHostString()
        {
            return FRAME_HOST_TYPE.ToString();
        }

        public static bool IsFloorRoof()
        {
            return FRAME_HOST_TYPE == FrameHostTypes.Floor || FRAME_HOST_TYPE == FrameHostTypes.Roof;
        }

        /// <summary>
        /// The running tool as assemblies name it in their "Framing" parameter: its material and
        /// host, for example "Wood Wall".
        /// </summary>
        public static string GetToolFrameHostString()
        {
            return CurrentStructuralMaterialType + " " + GetFrameHostString();
        }
    }
}
