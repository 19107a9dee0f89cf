using System.Linq;
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using DallaZo.Revit.WPFStyles.ObservableCollections;
using DallaZo.Utilities.SerializationUtils;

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
        /// Shows only the node of the rule with the settings of the rule given (the rule the
        /// picked detail was inserted by, as its host recorded it).
        /// </summary>
        public void ShowOnlyRule(SDRule rule)
        {
            string shown = Serializer.SerializeXmlToString(rule);
            TreeNodes.Where(x => Serializer.SerializeXmlToString(x.Data) != shown).ToList().ForEach(x => x.IsVisible = false);
        }
    }
}
