/*
 * Shows the gravity point report as a modal dialog and returns whether the user closed it with OK.
 * Show builds the form from the log items, runs it, and disposes it afterwards. The protected
 * constructor lays out any list of lines with OK and Cancel buttons.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ac.Mui;

namespace Ac.Revit.Extensions.Forms.GravityPointErrorReport
{
    /// <summary>
    /// The gravity point report: what was logged, to accept (OK) or not (Cancel).
    /// </summary>
    public class GravityPointErrorReportForm : Form
    {
        /// <summary>
        /// An empty log still gets a dialog, with one "no problems" line in place of messages.
        /// </summary>
        private GravityPointErrorReportForm(List<AssemblyErrorLogItem> logItems)
            : this(Localization.GetString("titleGravityPointReport", "Gravity points"), logItems.Count == 0
                ? new[] { Localization.GetString("labelNoGravityPointErrors", "No problems were found.") }
                : logItems.Select(i => i.Message))
        {
        }

        /// <summary>
        /// A report of the lines given, to accept or not.
        /// </summary>
        protected GravityPointErrorReportForm(string title, IEnumerable<string> lines)
        {
            Text = title;
            Width = 500;
            Height = 350;
            StartPosition = FormStartPosition.CenterScreen;
            var list = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
            list.Items.AddRange(lines.Cast<object>().ToArray());
            // Each button's DialogResult closes the modal dialog with that result, and
            // AcceptButton and CancelButton map Enter and Escape to them.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
            var cancel = new Button { Text = Localization.GetString("buttonCancel", "Cancel"), DialogResult = DialogResult.Cancel, AutoSize = true };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            AcceptButton = ok;
            CancelButton = cancel;
            // The fill list is added before the bottom panel so it is docked last and takes only
            // the space left above the buttons.
            Controls.Add(list);
            Controls.Add(buttons);
        }

        public static bool Show(List<AssemblyErrorLogItem> logItems)
        {
            using (var form = new GravityPointErrorReportForm(logItems))
            {
                // Closing with the window's own close box gives Cancel, so only OK counts as
                // accepting.
                return form.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
