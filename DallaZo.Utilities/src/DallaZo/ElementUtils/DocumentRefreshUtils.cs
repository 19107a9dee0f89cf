using Autodesk.Revit.DB;

namespace DallaZo.ElementUtils
{
    /// <summary>
    /// Brings a document's geometry up to date within a transaction.
    /// </summary>
    public static class DocumentRefreshUtils
    {
        public static void RegenerateDocument(Document doc)
        {
            doc.Regenerate();
        }
    }
}
