using System.Windows.Forms;
using Ac.Mui;
using Application = Autodesk.Revit.ApplicationServices.Application;
using DallaZo.Utilities.AppDomainUtils;

namespace DallaZo.Revit.Extentions.Utilities
{
    /// <summary>
    /// Checks the conditions the tools need before they run.
    /// </summary>
    public static class GlobalErrorHandler
    {
        /// <summary>
        /// The tools keep their settings in the user's application-data folder: when it cannot be
        /// written to, the user is told and no tool runs.
        /// </summary>
        public static bool HaveGlobalErrors()
        {
            if (!ApplicationData.CheckWritePermissionsInApplicationDataFolder())
            {
                MessageBoxUtilities.ShowMessage1(Localization.GetString("messageNoWritePermissionsInApplicationData", "The tool cannot write its settings to the application data folder."), MessageBoxIcon.Error);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Whether the Revit product offers the MEP disciplines, which the MEP tools need.
        /// </summary>
        public static bool IsApplicationMepSupported(Application application)
        {
            return application.IsSystemsEnabled;
        }
    }
}
