using System.Collections.ObjectModel;
using System.Linq;
using DallaZo.CommonControls.DTO;
using DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath.ModelView;

namespace DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath.Persistance
{
    /// <summary>
    /// The rows of the configuration paths window, one per stored folder, in stored order.
    /// </summary>
    public class ConfigurationPathConfigVMNew
    {
        public ConfigurationPathConfigVMNew(ConfigPaths paths)
        {
            PathViewModels = new ObservableCollection<PathViewModel>(
                paths.Configs.Select(x => new PathViewModel(x.Type, x.Uid, x.IsSelected, x.PathText)));
        }

        public ObservableCollection<PathViewModel> PathViewModels { get; }
    }
}
