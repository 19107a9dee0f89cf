using DallaZo.Revit.FramingExtensions4D.Classes.Mark;
using DallaZo.Revit.WPFStyles.ObservableCollections;

namespace DallaZo.Revit.FramingExtensions4D.Forms.RP
{
    /// <summary>
    /// A node of the framing configuration tree with the tabs it shows.
    /// </summary>
    public class NameIRuleParameterProviderExtended
    {
        public string TAG { get; set; }

        public string Name { get; set; }

        public string ImageResourceName { get; set; }

        public bool IsVisible { get; set; } = true;

        public ObservableCollectionEx<IRuleParameterExtendedProvider> RuleParamProvider { get; set; }
    }
}
