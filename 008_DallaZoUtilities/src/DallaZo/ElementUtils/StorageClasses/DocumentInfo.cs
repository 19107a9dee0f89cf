using Autodesk.Revit.DB;

namespace DallaZo.ElementUtils.StorageClasses
{
    /// <summary>
    /// The document elements are read from: the open one, or one linked into it and placed by a
    /// transform; points go between the two.
    /// </summary>
    public class DocumentInfo
    {
        public DocumentInfo(Document document, Transform transform = null)
        {
            Document = document;
            Transform = transform ?? Transform.Identity;
        }

        public Document Document { get; }

        /// <summary>
        /// Where the document is placed in the open one; the identity for the open one itself.
        /// </summary>
        public Transform Transform { get; }

        /// <summary>
        /// A point of the open document in this document's coordinates.
        /// </summary>
        public XYZ OfPointInInstance(XYZ point)
        {
            return Transform.Inverse.OfPoint(point);
        }

        /// <summary>
        /// A point of this document (a direction, when isVector: it only turns) in the open
        /// document's coordinates.
        /// </summary>
        public XYZ OfPointInMainDocument(XYZ point, bool isVector)
        {
            return isVector ? Transform.OfVector(point) : Transform.OfPoint(point);
        }
    }
}
