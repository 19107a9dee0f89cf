using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// The details one insertion of a rule placed on a host.
    /// </summary>
    public class InsertedRulesList
    {
        public SDRule Rule { get; set; }

        public string RuleInsatnceGUID { get; set; }

        /// <summary>
        /// The unique ids of the inserted details.
        /// </summary>
        public List<string> InsertedElementGUIDS { get; set; } = new List<string>();

        /// <summary>
        /// The inserted details still in the document.
        /// </summary>
        public List<Element> GetInsertedDetails(Document doc)
        {
            return InsertedElementGUIDS.Select(uid => CollectorUtils.GetElement(doc, uid)).Where(e => e != null).ToList();
        }
    }
}
