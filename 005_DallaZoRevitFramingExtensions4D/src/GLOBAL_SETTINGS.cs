using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D
{
    /// <summary>
    /// Settings of the framing tools for the whole session.
    /// </summary>
    public static class GLOBAL_SETTINGS
    {
        /// <summary>
        /// Lets a commit delete the elements of a type that cannot be made, when deleting them is
        /// the only way out.
        /// </summary>
        public static bool DeleteCantMakeTypeErrors = false;

        /// <summary>
        /// Shows every node and tab of the configuration trees, whatever the host and the tool.
        /// </summary>
        public static bool OPEN_ALL_TREE = false;

        /// <summary>
        /// The document the running tool works on; the tool sets it when it starts.
        /// </summary>
        public static Document DocumentStatic;
    }
}
