using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.View.SmartDetailsErrorLogItem
{
    /// <summary>
    /// Collects what went wrong while details were inserted or updated, for the report the user
    /// reads before the inserted details are kept.
    /// </summary>
    public static class SmartDetailsErrorLoger
    {
        public static List<SmartDetailsErrorLogItem> LogItems { get; set; } = new List<SmartDetailsErrorLogItem>();

        /// <summary>
        /// Shows the report only when something was logged; the user's answer is left in
        /// SmartDetailsReport.DResult, which stays as it was when nothing was logged.
        /// </summary>
        public static void ShowReportIfHasAnyItems()
        {
            if (LogItems.Count > 0)
            {
                SmartDetailsReport.Show(LogItems);
            }
        }
    }

    /// <summary>
    /// One entry of the smart details report: the host it concerns and what went wrong.
    /// </summary>
    public class SmartDetailsErrorLogItem
    {
        public ElementId HostId { get; set; }
        public string Message { get; set; }
    }
}
