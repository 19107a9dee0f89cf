using Autodesk.Revit.DB;

namespace DallaZo.ElementUtils.StorageClasses
{
    /// <summary>
    /// How the document elements are read from is placed in the open one (it is the open one
    /// itself, or one linked into it); points go between the two.
    /// </summary>
    public class DocumentInfo
    {
        /// <summary>
        /// Where the document is placed in the open one; the identity for the open one itself.
        /// </summary>
        public Transform Transform { get; set; } = Transform.Identity;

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
