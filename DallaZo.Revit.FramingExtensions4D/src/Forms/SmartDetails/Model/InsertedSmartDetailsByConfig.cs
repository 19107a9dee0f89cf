using Autodesk.Revit.DB;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// The details one configuration inserted on a host, by rule.
    /// </summary>
    public class InsertedSmartDetailsByConfig
    {
        public SmartDetailsConfiguration SmartDetailsConfiguration { get; set; }

        public List<InsertedRulesList> InsertedElementsToHost { get; set; } = new List<InsertedRulesList>();

        /// <summary>
        /// The inserted details still in the document.
        /// </summary>
        public List<Element> GetInsertedDetails(Document doc)
        {
            return InsertedElementsToHost.SelectMany(x => x.GetInsertedDetails(doc)).ToList();
        }
    }
}
