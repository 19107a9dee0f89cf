namespace DallaZo.Revit.FramingExtensions4D
{
    /// <summary>
    /// Settings of the framing tools that hold for the whole session.
    /// </summary>
    public static class GLOBAL_SETTINGS
    {
        /// <summary>
        /// Shows every node and tab of the configuration trees, whatever the host and the tool.
        /// </summary>
        public static bool OPEN_ALL_TREE = false;
    }
}
