using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.SmartDetails.HelperClasses
{
    /// <summary>
    /// The template projects' documents a command has open, by path; Core forgets them when a
    /// command ends, so the next one reads the templates afresh.
    /// </summary>
    public static class TemplateDocumentCaches
    {
        private static readonly Dictionary<string, Document> Documents = new Dictionary<string, Document>();

        public static void ClearCache()
        {
            Documents.Clear();
        }
    }
}
