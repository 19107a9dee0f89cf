namespace DallaZo.Revit.FramingExtensions4D
{
    /// <summary>
    /// What the running framing tool is; the tool sets these when it starts.
    /// </summary>
    public static class GLOBAL_PARAMETERS
    {
        /// <summary>
        /// Set for the truss tool, which keeps its configurations in its own application-data
        /// folder.
        /// </summary>
        public static bool IsTruss = false;

        /// <summary>
        /// The sub folder that keeps this tool's configurations apart from other tools' in the
        /// shared configuration folders.
        /// </summary>
        public static string CONF_PREFIX = "";

        /// <summary>
        /// The folder of this tool's workshop (shop) drawing configurations.
        /// </summary>
        public static string GetWorkshopDrawingConfigurationPath()
        {
            return Classes.Utils.ConfigurationRepositoryPathUtils.GetPathToShopDrawingConfigurationsMainFolder();
        }
    }
}
