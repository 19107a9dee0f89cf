using Autodesk.Revit.DB;

namespace DallaZo.ElementUtils
{
    /// <summary>
    /// Reading and writing element parameters.
    /// </summary>
    public static class ParameterUtilsAc
    {
        /// <summary>
        /// The element's own (instance) parameter of the name, or null.
        /// </summary>
        public static Parameter GetParameter(Element element, string name)
        {
            return element?.LookupParameter(name);
        }

        /// <summary>
        /// The element's built-in parameter, else its type's, or null.
        /// </summary>
        public static Parameter GetParameter_InstanceOrType(Element element, BuiltInParameter parameter)
        {
            return element.get_Parameter(parameter) ?? element.Document.GetElement(element.GetTypeId())?.get_Parameter(parameter);
        }

        /// <summary>
        /// The element's parameter of the name, else its type's, or null; foundInInstance tells
        /// which it was.
        /// </summary>
        public static Parameter GetParameter_InstanceOrType(Element element, string name, ref bool foundInInstance)
        {
            Parameter parameter = GetParameter(element, name);
            foundInInstance = parameter != null;
            return parameter ?? GetParameter(element.Document.GetElement(element.GetTypeId()), name);
        }

        /// <summary>
        /// The parameter's value as it is stored (text, number, integer or id), or null.
        /// </summary>
        public static object GetParameterValue(Parameter parameter)
        {
            switch (parameter?.StorageType)
            {
                case StorageType.String: return parameter.AsString();
                case StorageType.Double: return parameter.AsDouble();
                case StorageType.Integer: return parameter.AsInteger();
                case StorageType.ElementId: return parameter.AsElementId();
                default: return null;
            }
        }

        /// <summary>
        /// The parameter's number, 0 when it has none.
        /// </summary>
        public static double GetParameterValueAsDoubleNotNullable(Parameter parameter)
        {
            return parameter != null && parameter.HasValue ? parameter.AsDouble() : 0;
        }

        public static bool SetParameterValue(Parameter parameter, string value)
        {
            return parameter.Set(value);
        }

        public static bool SetParameterValue(Parameter parameter, double value)
        {
            return parameter.Set(value);
        }

        /// <summary>
        /// Sets the element's parameter of the name; false when it has none.
        /// </summary>
        public static bool SetParameterValue(Element element, string name, string value)
        {
            Parameter parameter = GetParameter(element, name);
            return parameter != null && SetParameterValue(parameter, value);
        }
    }
}
