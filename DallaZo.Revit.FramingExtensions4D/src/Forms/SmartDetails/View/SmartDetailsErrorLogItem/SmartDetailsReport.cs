using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ac.Mui;
using Ac.Revit.Extensions.Forms.GravityPointErrorReport;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.View.SmartDetailsErrorLogItem
{
    /// <summary>
    /// The smart details report: the hosts whose details went wrong, to keep what was inserted (OK)
    /// or not (Cancel). It is laid out as the gravity point report.
    /// </summary>
    public class SmartDetailsReport : GravityPointErrorReportForm
    {
        /// <summary>
        /// The user's answer to the last report shown.
        /// </summary>
        public static DialogResult DResult = DialogResult.OK;

        private SmartDetailsReport(List<SmartDetailsErrorLogItem> logItems)
            : base(Localization.GetString("titleSmartDetailsReport", "Smart details report"),
                logItems.Select(i => i.HostId == null ? i.Message : "Id " + i.HostId.IntegerValue + ": " + i.Message))
        {
        }

        /// <summary>
        /// Shows the report until the user answers; the answer is kept in DResult.
        /// </summary>
        public static void Show(List<SmartDetailsErrorLogItem> logItems)
        {
            using (var form = new SmartDetailsReport(logItems))
            {
                DResult = form.ShowDialog();
            }
        }
    }
}
