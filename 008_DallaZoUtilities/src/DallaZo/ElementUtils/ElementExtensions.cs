using Autodesk.Revit.DB;

namespace DallaZo.ElementUtils
{
    /// <summary>
    /// Element helpers.
    /// </summary>
    public static class ElementExtensions
    {
        /// <summary>
        /// Gets the element's own (instance) parameter of the name, or null.
        /// </summary>
        public static Parameter GetParameter(this Element element, string name)
        {
            return element.LookupParameter(name);
        }
    }
}
