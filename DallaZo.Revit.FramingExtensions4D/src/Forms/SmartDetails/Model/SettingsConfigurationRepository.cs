using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using DallaZo.Repository.Common;
using DallaZo.Repository.Repositories.Implementations;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using DallaZo.Utilities.SerializationUtils;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// The configuration chosen last in a folder, with the category and group it was chosen for.
    /// </summary>
    public class DefaultConfigurationInfo
    {
        public string ConfigurationName { get; set; } = "";

        public string ElementCategory { get; set; } = "";

        public string GroupName { get; set; } = "";
    }

    /// <summary>
    /// The smart-details configurations of one folder (a host category's), one an XML file, with
    /// their detail types' ids worked out in the document, and the folder's default configuration.
    /// </summary>
    public class SettingsConfigurationRepository : GenericRepository<SmartDetailsConfiguration>
    {
        public const string DefaultConfigurationFileName = "DefaultConfiguration.xml";

        private readonly string _path;
        private readonly Document _doc;

        public SettingsConfigurationRepository(string path, Document doc) : base(false)
        {
            _path = path;
            _doc = doc;
            Init();
            DefaultConfigInfo = Serializer.DeserializeXml(typeof(DefaultConfigurationInfo), Path.Combine(path, DefaultConfigurationFileName), true, true) as DefaultConfigurationInfo
                ?? new DefaultConfigurationInfo();
        }

        public DefaultConfigurationInfo DefaultConfigInfo { get; set; }

        public override string GetPath()
        {
            return _path;
        }

        protected override IEnumerable<DeserializedObjectFromFile<SmartDetailsConfiguration>> OnAllConfigurationsWasReadFromRepository(IEnumerable<DeserializedObjectFromFile<SmartDetailsConfiguration>> configs)
        {
            var read = configs.ToList();
            if (_doc != null)
            {
                read.ForEach(x => x.Item.GetAllConfigRules().ForEach(rule => rule.SetFamilySymbolIdByUID(_doc)));
            }
            return read;
        }

        /// <summary>
        /// The configuration new ones of the folder start from: the folder's default one when
        /// asked for and there is one, else a new one with no rules.
        /// </summary>
        public SmartDetailsConfiguration GetConfigBaseInfo(bool fromDefaultConfiguration = true)
        {
            SmartDetailsConfiguration baseConfiguration = fromDefaultConfiguration
                ? Configurations.FirstOrDefault(x => x.Item.ConfigurationName == DefaultConfigInfo.ConfigurationName)?.Item
                : null;
            return baseConfiguration ?? SmartDetailsConfiguration.GetNewConfiguration();
        }

        /// <summary>
        /// Saves into the folder a new configuration of the category, made from the base one and
        /// named as given (the base's name when null), and reads the folder again.
        /// </summary>
        public void CreateDefaultConfiguration(string path, string configurationName, SmartDetailsConfiguration baseConfiguration, string elementCategory)
        {
            baseConfiguration.ConfigurationName = configurationName ?? baseConfiguration.ConfigurationName;
            baseConfiguration.ElementCategory = elementCategory;
            baseConfiguration.GUID = Guid.NewGuid().ToString();
            baseConfiguration.Date = DateTime.Now;
            Directory.CreateDirectory(path);
            Serializer.SerializeXml(baseConfiguration, Path.Combine(path, baseConfiguration.ConfigurationName + ".xml"));
            Init();
        }

        /// <summary>
        /// The configuration of the name in the folder, or null when it has none of the name.
        /// </summary>
        public static SmartDetailsConfiguration GetConfigByName(Document doc, string name, string path)
        {
            return new SettingsConfigurationRepository(path, doc).Configurations.FirstOrDefault(x => x.Item.ConfigurationName == name)?.Item;
        }
    }
}
