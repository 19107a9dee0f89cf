using Autodesk.Revit.DB.Structure;

namespace DallaZo.Revit.FramingExtensions4D
{
    /// <summary>
    /// The state of the running framing tool: the host it frames and the material of its members.
    /// The tool sets it when it starts; the configuration windows read it to pick their nodes and
    /// pictures.
    /// </summary>
    public static class GLOBAL_STATE
    {
        /// <summary>
        /// The host the tool frames. Walls are the default.
        /// </summary>
        public static FrameHostTypes FRAME_HOST_TYPE = FrameHostTypes.Wall;

        /// <summary>
        /// The material of the tool's members. Wood is the default.
        /// </summary>
        public static StructuralMaterialType STRUCTURAL_MATERIAL_TYPE = StructuralMaterialType.Wood;

        public static bool IsSteelTool()
        {
            return STRUCTURAL_MATERIAL_TYPE == StructuralMaterialType.Steel;
        }

        public static bool IsConcreteTool()
        {
            return STRUCTURAL_MATERIAL_TYPE == StructuralMaterialType.Concrete;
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
    }
}
