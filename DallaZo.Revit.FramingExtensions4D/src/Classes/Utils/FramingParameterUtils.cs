using DallaZo.ElementExtentions.StorageClasses.CNC;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// The framing's own parameters on members.
    /// </summary>
    public static class FramingParameterUtils
    {
        /// <summary>
        /// Sets the member's yes/no parameter named as the key; a member without it is left as it
        /// is.
        /// </summary>
        public static void SetParameterValue(Element element, CncConnectionInverse key, bool value)
        {
            element.LookupParameter(key.ToString())?.Set(value ? 1 : 0);
        }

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
