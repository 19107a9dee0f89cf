using System.IO;
using System.Windows.Forms;
using Ac.Mui;
using Autodesk.Revit.DB;
using DallaZo.Utilities.AppDomainUtils;

namespace DallaZo.Revit.Extentions.Utilities
{
    /// <summary>
    /// The library of families and settings installed with a tool, in one folder per unit system.
    /// </summary>
    public static class LibraryUtilities
    {
        /// <summary>
        /// The library folder in use: the one set for the session in the app domain, else the one
        /// the tool was installed with (empty without either). It ends without a separator.
        /// </summary>
        public static string GetInstalledLibraryLocation(string installedLibraryLocation)
        {
            string location = ConfigAppDomain.GetComponentLibaryPathDomain();
            if (string.IsNullOrWhiteSpace(location))
            {
                location = installedLibraryLocation ?? "";
            }
            return location.TrimEnd('\\', '/');
        }

        /// <summary>
        /// The name of the library's folder for a project's unit system.
        /// </summary>
        public static string GetLibraryName(DisplayUnit unitSystem)
        {
            return unitSystem == DisplayUnit.IMPERIAL ? "Imperial" : "Metric";
        }

        /// <summary>
        /// The library's folder for the unit system in the library folder. With showMessageIfMissing
        /// the user is told when it is not there.
        /// </summary>
        public static string GetLibraryLocation(DisplayUnit unitSystem, string libraryLocation, bool showMessageIfMissing)
        {
            string location = Path.Combine(libraryLocation, GetLibraryName(unitSystem));
            if (showMessageIfMissing && !Directory.Exists(location))
            {
                MessageBoxUtilities.ShowMessage1(string.Format(Localization.GetString("messageLibraryNotFound", "The library was not found in {0}."), location), MessageBoxIcon.Warning);
            }
            return location;
        }
    }
}
