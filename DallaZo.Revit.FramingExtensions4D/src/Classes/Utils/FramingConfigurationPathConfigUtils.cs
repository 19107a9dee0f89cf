using System.IO;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using DallaZo.Utilities.AppDomainUtils;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// The framing tools' choice of configuration folder, kept in the user's settings folder (the
    /// product's data folder when none is set).
    /// </summary>
    public static class FramingConfigurationPathConfigUtils
    {
        private const string UserSpecificFolderKey = "PelreLiaRevitBidExtentionsC47.SpecialFolderForUserSpecificFiles";

        /// <summary>
        /// The old-style settings (PathConfiguration.xml); none chosen when there is no file.
        /// </summary>
        public static ConfigurationPathConfig GetPathSettingsOld()
        {
            return ApplicationData.DeserializeXmlFromPath(typeof(ConfigurationPathConfig), GetPathSettingsOldFile()) as ConfigurationPathConfig
                ?? new ConfigurationPathConfig();
        }

        /// <summary>
        /// Chooses the folder, adding it first when the settings lack it, and saves the settings.
        /// </summary>
        public static void SetPath(ConfigurationPathConfig config, string path)
        {
            if (!config.Paths.Contains(path))
            {
                config.Paths.Insert(0, path);
            }
            config.SelectedIndex = config.Paths.IndexOf(path);
            string file = GetPathSettingsOldFile();
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            ApplicationData.SerializeXmlWithPath(config, file);
        }

        /// <summary>
        /// The folder chosen in the new-style settings, which are made from the old ones when
        /// missing.
        /// </summary>
        public static string GetPathSettings()
        {
            return ConfigurationRepositoryPathUtils.CreateNewStyleConfigurationFileLocationXmlIfNotExists(
                ConfigAppDomain.GetValue(UserSpecificFolderKey, ""), GetPathSettingsOld().GetPath());
        }

        private static string GetPathSettingsOldFile()
        {
            string folder = ConfigAppDomain.GetValue(UserSpecificFolderKey, "");
            return string.IsNullOrEmpty(folder) ? ApplicationData.GetFileName("PathConfiguration.xml", false) : Path.Combine(folder, "PathConfiguration.xml");
        }
    }
}
