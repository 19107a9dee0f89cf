using System.Collections.Generic;
using System.Linq;
using DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    /// <summary>
    /// The tab with hover pictures of the part configuration, as the smart-details tabs use it: it
    /// edits one rule (its Data) of the configuration.
    /// </summary>
    public class MouseMoveChangeImageTabBase : PartConfiguration.VM.Tabs.MouseMoveChangeImageTabBase
    {
        /// <summary>
        /// The configuration that keeps the tab's rule once the rule has a detail type.
        /// </summary>
        public SmartDetailsConfiguration Configuration { get; set; }

        /// <summary>
        /// The detail types the tab offers.
        /// </summary>
        public List<ElementAndIdAndName> DetailTypes { get; set; } = new List<ElementAndIdAndName>();

        /// <summary>
        /// The detail type of the tab's rule. Choosing one writes its unique id, id, family and type
        /// names to the rule, and the configuration keeps the rule from then on.
        /// </summary>
        public ElementAndIdAndName DetailType
        {
            get { return DetailTypes.FirstOrDefault(x => x.Element.UniqueId == ((SDRule)Data).DetailSettings.FamilySymboUID); }
            set
            {
                if (value == null)
                {
                    return;
                }
                var rule = (SDRule)Data;
                rule.DetailSettings.FamilySymboUID = value.Element.UniqueId;
                rule.DetailSettings.FamilySymbolID = value.Id;
                rule.DetailSettings.FamilyName = value.Element.FamilyName;
                rule.DetailSettings.FamilyTypeName = value.Element.Name;
                if (!Configuration.Rules.Contains(rule))
                {
                    Configuration.Rules.Add(rule);
                }
            }
        }
    }
}
