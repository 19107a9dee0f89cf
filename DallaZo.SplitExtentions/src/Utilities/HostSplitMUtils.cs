using System.Collections.Generic;
using System.Linq;
using Ac.Mui;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.ElementUtils;
using ElementCategoryFilter = DallaZo.ElementUtils.SelectionFilter.ElementCategoryFilter;
using DallaZo.GeometryAnalyzer.Analyzers;
using DallaZo.GeometryAnalyzer.HostModel;
using DallaZo.SplitExtentions.Models;

namespace DallaZo.SplitExtentions.Utilities
{
    public static class HostSplitMUtils
    {
        /// <summary>
        /// Analyzers of the roofs selected, else of those the user picks: one for each roof, or
        /// (analyzeEachRoofApart false) one for all of them together, so that lines where two roofs
        /// meet are found too. Empty when there are no roofs.
        /// </summary>
        public static List<RoofAnalyzer> GetRoofAnalyzerOrPromptToSelectIncludindLinked(UIApplication uiApp, bool analyzeEachRoofApart)
        {
            List<HostSplitM> hosts = GetSelectedRoofsOrPrompt(uiApp.ActiveUIDocument, Localization.GetString("messageSelectRoofs", "Select roofs"))
                .Select(r => new HostSplitM(new HostM(r))).ToList();
            if (hosts.Count == 0)
            {
                return new List<RoofAnalyzer>();
            }
            List<List<HostSplitM>> groups = analyzeEachRoofApart
                ? hosts.Select(h => new List<HostSplitM> { h }).ToList()
                : new List<List<HostSplitM>> { hosts };
            return groups.Select(g => new RoofAnalyzer(g.Select(h => h.HostModel).ToList())
            {
                SelectedHostInUiWhichLeadedToFormingThisObject = g.Cast<object>().ToList()
            }).ToList();
        }

        /// <summary>
        /// The roofs selected, else those the user picks with the prompt (none when cancelled).
        /// </summary>
        public static List<Element> GetSelectedRoofsOrPrompt(UIDocument uiDoc, string prompt)
        {
            return uiDoc.GetSelectedElementsOrPrompt(new ElementCategoryFilter(BuiltInCategory.OST_Roofs), prompt);
        }
    }
}
