/*
 * Serves a repository of CustomJoinVm configurations stored in a folder chosen by name, with one
 * instance per folder name obtained through CacheManager. Once every configuration has been read,
 * the types of each item are checked against the global beams cache's last-seen types filter, and
 * then the base handling returns the results.
 */
using DallaZo.Repository.Common;
using DallaZo.Repository.Repositories.Implementations;
using DallaZo.Revit.FramingExtensions4D.Classes.Cache.GlobalCache;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using System.Collections.Generic;
using System.IO;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.ViewModel {
    public class CachedCustomJoinVmRepository : GenericRepository<CustomJoinVm> {
        private readonly string _folderName;

        private CachedCustomJoinVmRepository(string folderName) : base(false) {
            _folderName = folderName;
            Init();
        }

        /// <summary>
        /// The folder name is both the cache key and the subfolder used by GetPath, so equal names
        /// give the same repository.
        /// </summary>
        public static CachedCustomJoinVmRepository GetCachedRepository(string folderName) {
            return CacheManager.Get(folderName, () => new CachedCustomJoinVmRepository(folderName));
        }
        protected override IEnumerable<DeserializedObjectFromFile<CustomJoinVm>> OnAllConfigurationsWasReadFromRepository(IEnumerable<DeserializedObjectFromFile<CustomJoinVm>> configs) {
            try {
                // All items share one TypesChecker, and any exception from checking is swallowed,
                // so the configurations still go through to the base method.
                TypesChecker typesChecker = new TypesChecker(GLOBAL_SETTINGS.GlobalBeamsCache?.LastSeenTypesFilter);
                foreach (DeserializedObjectFromFile<CustomJoinVm> item in configs) {
                    TemporalyFindTypesByIdCustomConnectionHelper.CheckTypes(item.Item, typesChecker);
                }
            } catch { }
            return base.OnAllConfigurationsWasReadFromRepository(configs);
        }
        public override string GetPath() {
            // The result is the main tool folder, then CustomFramingJoins, then the folder name,
            // then CONF_PREFIX.
            return Path.Combine(ConfigurationRepositoryPathUtils.GetFramingToolsMainToolFolder(), "CustomFramingJoins", _folderName, GLOBAL_PARAMETERS.CONF_PREFIX);
        }
    }
}
