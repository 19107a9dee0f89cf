using System.Windows.Forms;
using DallaZo.Utilities.AppDomainUtils;

namespace DallaZo.Revit.Extentions.Utilities
{
    /// <summary>
    /// Messages to the user.
    /// </summary>
    public static class MessageBoxUtilities
    {
        /// <summary>
        /// Shows a message with an OK button, captioned with the display name of the current tool.
        /// </summary>
        public static void ShowMessage1(string message, MessageBoxIcon icon)
        {
            MessageBox.Show(message, ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, icon);
        }
    }
}
