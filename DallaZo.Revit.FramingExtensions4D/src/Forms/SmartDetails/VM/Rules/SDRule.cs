using Autodesk.Revit.DB;
using DallaZo.ElementUtils;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// A rule of a smart-details configuration: which detail it inserts on the host and how.
    /// </summary>
    public class SDRule
    {
        public DetailSettings DetailSettings { get; set; } = new DetailSettings();

        /// <summary>
        /// The rule splits the host, so its details span hosts of the same type.
        /// </summary>
        public bool IsSplitRule { get; set; }

        public XAxis XAxis { get; set; } = new XAxis();

        public YAxis YAxis { get; set; } = new YAxis();

        public ConnTypeSettings ConnTypeSettings { get; set; } = new ConnTypeSettings();

        /// <summary>
        /// The TAG of the configuration window's tab the rule was made in (its kind of detail and
        /// priority), where the window shows it again.
        /// </summary>
        public string TabTag { get; set; }

        /// <summary>
        /// Works out the detail type's id in this document from its unique id; a type the document
        /// lacks leaves the id as it was.
        /// </summary>
        public void SetFamilySymbolIdByUID(Document doc)
        {
            if (CollectorUtils.GetElement(doc, DetailSettings.FamilySymboUID) is FamilySymbol symbol)
            {
                DetailSettings.FamilySymbolID = symbol.Id.IntegerValue;
            }
        }
    }
}
