using DallaZo.Repository.Repositories.Interfaces;
using DallaZo.Utilities.SerializationUtils;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.CommonControls.DTO
{
    /// <summary>
    /// The configuration folders the user keeps; the selected one is where the configurations go.
    /// </summary>
    public class ConfigPaths
    {
        public List<ConfigPath> Configs { get; set; } = new List<ConfigPath>();

        /// <summary>
        /// The first selected folder, or null when none is selected.
        /// </summary>
        public ConfigPath GetSelected()
        {
            return Configs.FirstOrDefault(x => x.IsSelected);
        }

        /// <summary>
        /// Repository keeping the folders as an XML file at the full path.
        /// </summary>
        public static IRepository<ConfigPaths> ConstructRepository(string xmlFilePath)
        {
            return new XmlFileRepository(xmlFilePath);
        }

        private class XmlFileRepository : IRepository<ConfigPaths>
        {
            private readonly string _xmlFilePath;

            public XmlFileRepository(string xmlFilePath)
            {
                _xmlFilePath = xmlFilePath;
            }

            /// <summary>
            /// A missing or unreadable file gives one empty, unselected Shared folder, so the
            /// list is never empty.
            /// </summary>
            public ConfigPaths Load()
            {
                ConfigPaths paths = Serializer.DeserializeXml(typeof(ConfigPaths), _xmlFilePath, true, false) as ConfigPaths;
                if (paths == null)
                {
                    paths = new ConfigPaths();
                    paths.Configs.Add(new ConfigPath() { PathText = "", Type = PathType.Shared });
                }
                return paths;
            }

            public void Save(ConfigPaths item)
            {
                Serializer.SerializeXml(item, _xmlFilePath);
            }
        }
    }
}
