using System.Windows.Forms;
using DallaZo.Utilities.AppDomainUtils;

namespace DallaZo.Revit.Extentions.Utilities
{
    /// <summary>
    /// Message boxes titled with the tool's name.
    /// </summary>
    public static class MessageBoxUtilities
    {
        /// <summary>
        /// Shows the message with an OK button; topMost shows it above every window, showHelp adds
        /// a Help button.
        /// </summary>
        public static void ShowMessage1(string message, MessageBoxIcon icon, bool topMost = false, bool showHelp = false)
        {
            MessageBox.Show(message, ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, icon,
                MessageBoxDefaultButton.Button1, topMost ? MessageBoxOptions.DefaultDesktopOnly : 0, showHelp);
        }
    }
}
