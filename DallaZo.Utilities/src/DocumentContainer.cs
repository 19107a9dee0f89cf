using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DallaZo.Utilities
{
    /// <summary>
    /// The document open in the user interface, handed to the tools that work on it.
    /// </summary>
    public class DocumentContainer
    {
        public DocumentContainer(UIApplication uiApp)
        {
            UIApplication = uiApp;
        }

        public UIApplication UIApplication { get; }
        public UIDocument UIDocument => UIApplication.ActiveUIDocument;
        public Document Document => UIDocument.Document;

        public void RegenerateDocument()
        {
            Document.Regenerate();
        }
    }
}
