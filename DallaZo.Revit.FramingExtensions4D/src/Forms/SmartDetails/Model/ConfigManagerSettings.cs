using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using DallaZo.Utilities.SerializationUtils;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// Where the smart-details configurations are kept, and how the configuration window inserts
    /// the details of the configuration it edits.
    /// </summary>
    public static class ConfigManagerSettings
    {
        /// <summary>
        /// The configurations' folder in the configuration folder the user chose (CLT calls keep a
        /// metric and an imperial one).
        /// </summary>
        public static string SmartDetailsConfigurationsFolderName = "Smart Details Configurations";

        /// <summary>
        /// Inserts (or updates) the details of a configuration on hosts; the commands set it
        /// before they open the configuration window.
        /// </summary>
        public static Func<UIApplication, List<SmartDetailHost>, SmartDetailsConfiguration, bool, bool, bool, FamilyInstance> DetailsInsertUpdateDelegate;

        /// <summary>
        /// The folder of the configurations; each host category's are in a folder of their own
        /// in it.
        /// </summary>
        public static string GetConfigurationPath()
        {
            return Path.Combine(ConfigurationRepositoryPathUtils.GetFramingToolsMainToolFolder(), SmartDetailsConfigurationsFolderName);
        }

        /// <summary>
        /// The folder whose default configuration was kept last; the configuration window opens
        /// that default.
        /// </summary>
        public static string DefaultConfigurationFolder;

        /// <summary>
        /// Keeps the configuration as the default of the repository's folder, for the category and
        /// group it was chosen for.
        /// </summary>
        public static void PersistDefault(SettingsConfigurationRepository repository, string configurationName, string elementCategory, string groupName)
        {
            DefaultConfigurationFolder = repository.GetPath();
            repository.DefaultConfigInfo = new DefaultConfigurationInfo { ConfigurationName = configurationName, ElementCategory = elementCategory, GroupName = groupName };
            Directory.CreateDirectory(repository.GetPath());
            Serializer.SerializeXml(repository.DefaultConfigInfo, Path.Combine(repository.GetPath(), SettingsConfigurationRepository.DefaultConfigurationFileName));
        }
    }
}
