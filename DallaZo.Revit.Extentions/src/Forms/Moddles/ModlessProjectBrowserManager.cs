using Autodesk.Revit.UI;

namespace DallaZo.Revit.Extentions.Forms.Moddles
{
    /// <summary>
    /// Keeps the project family browser, a window the user works beside the model with: one at a
    /// time.
    /// </summary>
    public static class ModlessProjectBrowserManager
    {
        private static ProjectFamilyBrowser _familyBrowser;

        /// <summary>
        /// Shows the families loaded in the project by category, with their types; a browser that
        /// is already open comes to the front with the families read again.
        /// </summary>
        public static Result ShowFamilyBrowser(UIApplication uiApp)
        {
            if (_familyBrowser == null || _familyBrowser.IsDisposed)
            {
                _familyBrowser = new ProjectFamilyBrowser();
            }
            _familyBrowser.ShowFamilies(uiApp.ActiveUIDocument);
            _familyBrowser.Show();
            _familyBrowser.Activate();
            return Result.Succeeded;
        }
    }
}
