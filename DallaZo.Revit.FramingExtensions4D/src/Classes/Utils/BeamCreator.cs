using Autodesk.Revit.DB;
using DallaZo.ElementUtils;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    public static class BeamCreator
    {
        /// <summary>
        /// The usage group of the element's type (its "Usage" parameter, e.g. "Ridge Joist"), or
        /// null when the type has none.
        /// </summary>
        public static string GetBeamUsageGroup(Element element)
        {
            return element.GetTypeParameterValueString("Usage");
        }
    }
}
