using DallaZo.Revit.WPFStyles.ObservableCollections;

namespace DallaZo.CommonControls.UI.TreeConfiguration.Classes
{
    /// <summary>
    /// The view model of a configuration tree window: the nodes of its tree, in the order shown.
    /// </summary>
    public class TreeWindowVM
    {
        public ObservableCollectionEx<TreeViewNodeProvider> TreeNodes { get; } = new ObservableCollectionEx<TreeViewNodeProvider>();
    }
}
