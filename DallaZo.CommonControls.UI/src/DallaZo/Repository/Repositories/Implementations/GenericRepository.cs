using DallaZo.Repository.Common;
using DallaZo.Utilities.SerializationUtils;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DallaZo.Repository.Repositories.Implementations
{
    /// <summary>
    /// Configurations of one kind, kept as XML files in the folder GetPath gives, one a file.
    /// </summary>
    public abstract class GenericRepository<T> where T : class
    {
        /// <summary>
        /// With init the folder is read at once; a repository whose path needs its own fields
        /// passes false and calls Init once they are set.
        /// </summary>
        protected GenericRepository(bool init)
        {
            if (init)
            {
                Init();
            }
        }

        public List<DeserializedObjectFromFile<T>> Configurations { get; private set; } = new List<DeserializedObjectFromFile<T>>();

        /// <summary>
        /// Reads every XML file of the folder; a missing folder gives none, and a file that does
        /// not hold a configuration of this kind is left out.
        /// </summary>
        public void Init()
        {
            string path = GetPath();
            var read = Directory.Exists(path)
                ? Directory.GetFiles(path, "*.xml")
                    .Select(file => new DeserializedObjectFromFile<T>(Serializer.DeserializeXml(typeof(T), file, true, true) as T))
                    .Where(config => config.Item != null)
                    .ToList()
                : new List<DeserializedObjectFromFile<T>>();
            Configurations = OnAllConfigurationsWasReadFromRepository(read).ToList();
        }

        /// <summary>
        /// Lets a repository look over or change what was read before it is kept.
        /// </summary>
        protected virtual IEnumerable<DeserializedObjectFromFile<T>> OnAllConfigurationsWasReadFromRepository(IEnumerable<DeserializedObjectFromFile<T>> configs)
        {
            return configs;
        }

        public abstract string GetPath();
    }
}
