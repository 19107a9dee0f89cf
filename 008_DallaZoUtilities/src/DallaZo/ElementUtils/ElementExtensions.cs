using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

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

        public static bool IsElementOfCategory(this Element element, BuiltInCategory category)
        {
            return element.Category != null && element.Category.Id.IntegerValue == (int)category;
        }

        /// <summary>
        /// Sets the element's parameter of the name; false when it has none.
        /// </summary>
        public static bool SetParameterValue(this Element element, string name, double value)
        {
            Parameter parameter = element.LookupParameter(name);
            return parameter != null && parameter.Set(value);
        }

        /// <summary>
        /// The text of the element's parameter of the name, or null when it has none.
        /// </summary>
        public static string GetParameterValueString(this Element element, string name)
        {
            return element.LookupParameter(name)?.AsString();
        }

        /// <summary>
        /// The text of the parameter of the name of the element's type, or null.
        /// </summary>
        public static string GetTypeParameterValueString(this Element element, string name)
        {
            return element.Document.GetElement(element.GetTypeId())?.GetParameterValueString(name);
        }

        public static string GetMark(this Element element)
        {
            return element.GetParameterValueString("Mark");
        }

        /// <summary>
        /// The family instances the element hosts.
        /// </summary>
        public static List<Element> FindElementsHostetByElement(this Element element, Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance))
                .Where(x => ((FamilyInstance)x).Host?.Id == element.Id)
                .ToList();
        }

        /// <summary>
        /// The members of the assembly still in the document.
        /// </summary>
        public static List<Element> GetAllAssemblyElements(this AssemblyInstance assembly)
        {
            return assembly.GetMemberIds().Select(assembly.Document.GetElement).ToList();
        }
    }
}
