using DallaZo.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using DallaZo.Revit.WPFStyles.ObservableCollections;

namespace DallaZo.CommonControls.UI.TreeConfiguration.Classes
{
    /// <summary>
    /// A node of a configuration tree: its caption and icon, the settings object it stands for and
    /// the tabs shown when it is selected.
    /// </summary>
    public class TreeViewNodeProvider
    {
        public TreeViewNodeProvider(string displayName, ObservableCollectionEx<ITreeViewTabProvider> tabsProvider, string tag)
        {
            DisplayName = displayName;
            TabsProvider = tabsProvider;
            TAG = tag;
        }

        public string DisplayName { get; set; }

        public string TAG { get; set; }

        public string ImageResourceName { get; set; }

        public object Data { get; set; }

        /// <summary>
        /// A node is shown unless it is hidden on purpose.
        /// </summary>
        public bool IsVisible { get; set; } = true;

        public ObservableCollectionEx<ITreeViewTabProvider> TabsProvider { get; set; }
    }
}
