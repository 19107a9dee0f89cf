using System.Collections.Generic;

namespace Ac.Revit.Extensions.Forms.GravityPointErrorReport
{
    /// <summary>
    /// Collects what went wrong while gravity points were inserted, for the report the user reads
    /// before the insert is kept.
    /// </summary>
    public static class GravityPointErrorLoger
    {
        public static List<AssemblyErrorLogItem> LogItems { get; set; } = new List<AssemblyErrorLogItem>();

        /// <summary>
        /// Shows the report; true when the user accepts it.
        /// </summary>
        public static bool ShowReport()
        {
            return GravityPointErrorReportForm.Show(LogItems);
        }

        /// <summary>
        /// Shows the report only when something was logged; true when nothing was or the user
        /// accepts it.
        /// </summary>
        public static bool ShowReportIfHasAnyItems()
        {
            return LogItems.Count == 0 || ShowReport();
        }
    }

    /// <summary>
    /// One entry of the gravity point report.
    /// </summary>
    public class AssemblyErrorLogItem
    {
        public string Message { get; set; }
    }
}
