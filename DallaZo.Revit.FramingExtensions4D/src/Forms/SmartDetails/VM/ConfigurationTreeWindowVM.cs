using System.Linq;
using Ac.Mui;
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using DallaZo.Revit.WPFStyles.ObservableCollections;
using DallaZo.Utilities.SerializationUtils;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM
{
    /// <summary>
    /// The configuration window's tree: a node for each kind of detail, each with its four
    /// priority tabs, and each tab editing one rule of the configuration.
    /// </summary>
    public class ConfigurationTreeWindowVM : TreeWindowVM
    {
        /// <summary>
        /// A rule comes back in the tab it was made in when that tab is free; a rule of no tab
        /// takes the first free one. The other tabs get a new rule, which the configuration keeps
        /// once it is given a detail type.
        /// </summary>
        public ConfigurationTreeWindowVM(SmartDetailsConfiguration configuration)
        {
            Configuration = configuration;
            AddNode(Localization.GetString("labelPointBased", "Point Based"), "PointBased", new PointBasedTabProvider(), new PointBasedTab2(), new PointBasedTab3(), new PointBasedTab4());
            AddNode(Localization.GetString("labelLineBasedEndFaces", "Line Based End Faces"), "LineEndFaces", new LineEndFacesTab(), new LineEndFacesTab2(), new LineEndFacesTab3(), new LineEndFacesTab4());
            AddNode(Localization.GetString("labelLineBasedSideFaces", "Line Based Side Faces"), "LineSideFaces", new LineSideFacesTabProvider(), new LineSideFacesTab2(), new LineSideFacesTab3(), new LineSideFacesTab4());
            AddNode(Localization.GetString("labelLineBasedVerticalSideFaces", "Line Based Vertical Side Faces"), "LineVerticalSideFaces", new LineVerticalSideFacesTab(), new LineVerticalSideFacesTab2(), new LineVerticalSideFacesTab3(), new LineVerticalSideFacesTab4());
            AddNode(Localization.GetString("labelLineBasedTopBottomFaces", "Line Based Top/Bottom Faces"), "LineTopBottomFaces", new LineTopBottomBasedTab(), new LineTopBottomBasedTab2(), new LineTopBottomBasedTab3(), new LineTopBottomBasedTab4());

            var tabs = TreeNodes.SelectMany(x => x.TabsProvider).ToList();
            foreach (var rule in configuration.GetAllConfigRules().OrderBy(x => string.IsNullOrEmpty(x.TabTag)))
            {
                var tab = tabs.FirstOrDefault(x => x.Data == null && x.TAG == rule.TabTag) ?? tabs.FirstOrDefault(x => x.Data == null);
                if (tab != null)
                {
                    tab.Data = rule;
                }
            }
            tabs.Where(x => x.Data == null).ToList().ForEach(x => x.Data = new SDRule { TabTag = x.TAG });
        }

        public WPF_DOC_HACk RDOC { get; set; }

        /// <summary>
        /// Offers the open document's detail types in the tabs, point based types in the point
        /// based node and line based types in the others.
        /// </summary>
        public void FillDetailTypes()
        {
            DetailTypes.Fill(RDOC.ProjectDocument);
            foreach (var node in TreeNodes)
            {
                node.TabsProvider.Cast<MouseMoveChangeImageTabBase>().ToList().ForEach(x => x.DetailTypes = node.TAG == "PointBased" ? DetailTypes.AllStructuralTypes : DetailTypes.LineBasedTypes);
            }
        }

        public DetailSettingsTypesComboboxSource DetailTypes { get; } = new DetailSettingsTypesComboboxSource();

        public SmartDetailsConfiguration Configuration { get; }

        /// <summary>
        /// Shows only the tab (and its node) of the rule with the settings of the rule given (the
        /// rule the picked detail was inserted by, as its host recorded it).
        /// </summary>
        public void ShowOnlyRule(SDRule rule)
        {
            string shown = Serializer.SerializeXmlToString(rule);
            foreach (var node in TreeNodes)
            {
                node.TabsProvider.Where(x => Serializer.SerializeXmlToString(x.Data) != shown).ToList().ForEach(x => x.IsVisible = false);
                node.IsVisible = node.TabsProvider.Any(x => x.IsVisible);
            }
        }

        /// <summary>
        /// Adds the node of a kind of detail with its tabs, the first one titled as the others are.
        /// </summary>
        private void AddNode(string displayName, string tag, params MouseMoveChangeImageTabBase[] tabs)
        {
            tabs[0].DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 1";
            var node = new TreeViewNodeProvider(displayName, new ObservableCollectionEx<ITreeViewTabProvider>(), tag);
            foreach (var tab in tabs)
            {
                tab.Configuration = Configuration;
                node.TabsProvider.Add(tab);
            }
            TreeNodes.Add(node);
        }
    }
}
