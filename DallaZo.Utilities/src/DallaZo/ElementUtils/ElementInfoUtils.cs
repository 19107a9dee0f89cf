using Autodesk.Revit.DB;

namespace DallaZo.ElementUtils
{
    /// <summary>
    /// What an element is.
    /// </summary>
    public static class ElementInfoUtils
    {
        /// <summary>
        /// The element's type, looked up in the document given, else in the element's own; null
        /// when it has none.
        /// </summary>
        public static Element GetObjectTypeAsElement(Element element, Document doc)
        {
            return (doc ?? element.Document).GetElement(element.GetTypeId());
        }
    }
}
