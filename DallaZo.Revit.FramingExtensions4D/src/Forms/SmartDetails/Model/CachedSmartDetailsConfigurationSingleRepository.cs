using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// Finds single configurations by name and host category; each category's folder is read
    /// once, when it is first asked for.
    /// </summary>
    public class CachedSmartDetailsConfigurationSingleRepository
    {
        private readonly Document _doc;
        private readonly Dictionary<string, SettingsConfigurationRepository> _repositories = new Dictionary<string, SettingsConfigurationRepository>();

        public CachedSmartDetailsConfigurationSingleRepository(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// The configuration of the name for hosts of the category (by its display name), or null.
        /// </summary>
        public SmartDetailsConfiguration Get(string configurationName, string categoryName)
        {
            string folderName = SmartDetailsGlobalSettings.ConvertFromCategoryDisplayNameToRepositoryFolderName(categoryName);
            if (!_repositories.TryGetValue(folderName, out SettingsConfigurationRepository repository))
            {
                repository = new SettingsConfigurationRepository(Path.Combine(ConfigManagerSettings.GetConfigurationPath(), folderName), _doc);
                _repositories[folderName] = repository;
            }
            return repository.Configurations.FirstOrDefault(x => x.Item.ConfigurationName == configurationName)?.Item;
        }
    }
}
