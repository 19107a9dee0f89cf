using Autodesk.Revit.DB;

namespace DallaZo.Revit.Extentions.Common.Controls
{
    /// <summary>
    /// One row of the element browser: the element, whether the user may change it, and what a
    /// tool shows with it.
    /// </summary>
    public class ElementInfoCS
    {
        public ElementInfoCS(Element element)
        {
            Element = element;
        }

        public Element Element { get; }
        public bool ReadOnly { get; set; }
        public object AdditionalData { get; set; }
    }
}
