using System.Collections.ObjectModel;
using DallaZo.Revit.FramingExtensions4D.Classes.Roof.ConfigsSelection;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Roof.Metal.MetalBeamPlacement.Rafters.Menu.UI
{
    /// <summary>
    /// The hip and valley configurations of a repository, as the configuration window edits them.
    /// </summary>
    public class HipValleyVm
    {
        private readonly HipValleyConfigRepository _repository;

        public HipValleyVm(HipValleyConfigRepository repository)
        {
            _repository = repository;
            Configs = new ObservableCollection<RafterInsertionConfig>(repository.GetAll());
        }

        public ObservableCollection<RafterInsertionConfig> Configs { get; }

        /// <summary>
        /// Keeps the configurations that have a name.
        /// </summary>
        public void Save()
        {
            foreach (RafterInsertionConfig config in Configs)
            {
                if (!string.IsNullOrWhiteSpace(config.Name))
                {
                    _repository.Save(config);
                }
            }
        }
    }
}
