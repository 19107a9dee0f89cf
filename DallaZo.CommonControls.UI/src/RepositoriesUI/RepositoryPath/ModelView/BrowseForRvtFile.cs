using System.IO;
using Microsoft.Win32;

namespace DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath.ModelView
{
    /// <summary>
    /// Browses for a location by the Revit project (.rvt) kept there, as the template project's
    /// locations are chosen.
    /// </summary>
    public class BrowseForRvtFile
    {
        /// <summary>
        /// Asks for a Revit project, starting in the given folder; gives the folder of the project
        /// chosen, or null when the user cancels.
        /// </summary>
        public string Browse(string currentPath)
        {
            var dialog = new OpenFileDialog
            {
                Filter = "Revit project (*.rvt)|*.rvt",
                InitialDirectory = Directory.Exists(currentPath) ? currentPath : ""
            };
            return dialog.ShowDialog() == true ? Path.GetDirectoryName(dialog.FileName) : null;
        }
    }
}
