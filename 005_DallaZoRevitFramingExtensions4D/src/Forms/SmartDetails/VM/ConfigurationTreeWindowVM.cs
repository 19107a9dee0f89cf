using System.Linq;
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using DallaZo.Revit.WPFStyles.ObservableCollections;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM
{
    /// <summary>
    /// The configuration window's tree: a node for each rule of the configuration, by the detail
    /// type it inserts.
    /// </summary>
    public class ConfigurationTreeWindowVM : TreeWindowVM
    {
        public ConfigurationTreeWindowVM(SmartDetailsConfiguration configuration)
        {
            Configuration = configuration;
            int priority = 1;
            foreach (var rule in configuration.GetAllConfigRules())
            {
                var node = new TreeViewNodeProvider(rule.DetailSettings.FamilyName + " : " + rule.DetailSettings.FamilyTypeName,
                    new ObservableCollectionEx<ITreeViewTabProvider>(), "Rule" + priority++)
                {
                    Data = rule
                };
                TreeNodes.Add(node);
            }
        }

        public WPF_DOC_HACk RDOC { get; set; }

        public SmartDetailsConfiguration Configuration { get; }

        /// <summary>
        /// Shows only the node of the rule given (the rule of the detail the user picked).
        /// </summary>
        public void ShowOnlyRule(object rule)
        {
            TreeNodes.Where(x => x.Data != rule).ToList().ForEach(x => x.IsVisible = false);
        }
    }
}
