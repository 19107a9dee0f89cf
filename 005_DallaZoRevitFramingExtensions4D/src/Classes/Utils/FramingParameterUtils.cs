using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    public static class FramingParameterUtils
    {
        /// <summary>
        /// Sets the member's parameter of the name, when it has one.
        /// </summary>
        public static bool SetParameterValue(Element element, string name, int value)
        {
            Parameter parameter = element.LookupParameter(name);
            return parameter != null && parameter.Set(value);
        }
    }
}
