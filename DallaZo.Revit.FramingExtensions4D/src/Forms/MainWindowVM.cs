using DallaZo.Revit.FramingExtensions4D.Forms.RP;
using DallaZo.Revit.WPFStyles.ObservableCollections;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    /// <summary>
    /// What the framing configuration window shows: the nodes of its tree with their tabs.
    /// </summary>
    public class MainWindowVM
    {
        public ObservableCollectionEx<NameIRuleParameterProviderExtended> TreeTabs { get; } = new ObservableCollectionEx<NameIRuleParameterProviderExtended>();
    }
}
